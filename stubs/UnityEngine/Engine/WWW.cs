// Stand-in for Unity's WWW: there is no network here, so a request is done at once with the error "no network" and no data.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		private string m_Url;

		public WWW(string url)
		{
			m_Url = url;
		}

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			m_Url = url;
		}

		public override bool keepWaiting
		{
			get
			{
				return false;
			}
		}

		public string url
		{
			get
			{
				return m_Url;
			}
		}

		public bool isDone
		{
			get
			{
				return true;
			}
		}

		public string error
		{
			get
			{
				return "no network";
			}
		}

		public string text
		{
			get
			{
				return string.Empty;
			}
		}

		public byte[] bytes
		{
			get
			{
				return new byte[0];
			}
		}

		public Texture2D texture
		{
			get
			{
				return null;
			}
		}

		public void Dispose()
		{
		}
	}
}
