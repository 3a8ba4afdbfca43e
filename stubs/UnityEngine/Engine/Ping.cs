// Stand-in for Unity's Ping: there is no network here, so nothing is sent and no reply ever comes: never done, no time measured.
namespace UnityEngine
{
	public sealed class Ping
	{
		private string m_Address;

		public Ping(string address)
		{
			m_Address = address;
		}

		public bool isDone
		{
			get
			{
				return false;
			}
		}

		public int time
		{
			get
			{
				return -1;
			}
		}
	}
}
