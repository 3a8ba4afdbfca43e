// Stand-in for Unity's WWW: there is no network here, so a request is done at once with the error "no network" and no data.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		public WWW(string url)
		{
		}

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
		}

		public override bool keepWaiting
		{
			get
			{
				return false;
			}
		}

		public string error
		{
			get
			{
				return "no network";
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
