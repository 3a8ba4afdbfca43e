// Stand-in for Unity's Ping: there is no network here, so nothing is sent and no reply ever comes: never done, no time measured.
namespace UnityEngine
{
	public sealed class Ping
	{
		public Ping(string address)
		{
		}

		public bool isDone
		{
			get
			{
				return false;
			}
		}
	}
}
