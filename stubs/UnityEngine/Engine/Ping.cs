// Stand-in for Unity's Ping: never sends anything; it is done at once with no time measured.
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
				return true;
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
