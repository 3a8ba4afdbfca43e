/*
 * Builds a request as a header frame, a one-byte parameter count and the parameter frames, sends
 * them in order over a WebSocket, then reads replies in OnMessage. The first one-byte reply sets
 * the response code, later frames are handled by that code, and completion is reported through
 * OnCallbackReceived and OnFinished.
 */
using System;
using System.Collections.Generic;
using WebSocketSharp;

public class WSMessage
{
	public List<byte[]> Messages;
	public bool IsEditor;
	private List<MessageEventArgs> receivedMessage;
	public Action<WSCallback> OnCallbackReceived;
	public Action<bool, string> OnFinished;
	public int responseCount;
	private WSCallback wsCallback;
	private bool hasResponseCode;
	private int responseCode;
	/// <summary>
	/// Example: header H with parameters A and B queues [H, {2}, A, B]; with no parameters only H
	/// is queued.
	/// </summary>
	public WSMessage(Action<WSCallback> callback, Action<bool, string> onFinished, byte[] header, params byte[][] par)
	{
		Messages = new List<byte[]>();
		OnCallbackReceived = callback;
		responseCount = 0;
		OnFinished = onFinished;
		receivedMessage = new List<MessageEventArgs>();
		Messages.Add(header);
		if (par != null && par.Length > 0)
		{
			Messages.Add(new byte[] { (byte)par.Length });
			for (int i = 0, count = par.Length; i < count; i++)
			{
				Messages.Add(par[i]);
			}
		}
		responseCode = 0;
		wsCallback = null;
	}
	/// <summary>
	/// Unlike the other constructor, this one always adds the count byte, so an empty par still
	/// sends a {0} frame after the header; OnFinished stays null.
	/// </summary>
	public WSMessage(Action<WSCallback> callback, byte[] header, params byte[][] par)
	{
		Messages = new List<byte[]>();
		OnCallbackReceived = callback;
		responseCount = 0;
		OnFinished = null;
		receivedMessage = new List<MessageEventArgs>();
		Messages.Add(header);
		Messages.Add(new byte[] { (byte)par.Length });
		foreach (var item in par)
		{
			Messages.Add(item);
		}

		responseCode = 0;
		wsCallback = null;
	}
	public void Send(WebSocket ws)
	{
		send(ws, 0);
	}

	/// <summary>
	/// Each frame is sent only from the completion callback of the previous SendAsync, so frames go
	/// out strictly in list order; the chain ends when index reaches Messages.Count.
	/// </summary>
	private void send(WebSocket ws, int index)
	{
		if (index < Messages.Count)
		{
			ws.SendAsync(Messages[index], (b) => {
            	index++;
				send(ws, index);
			});
		}
	}
	public void NotifyCallback(WSCallback cb)
	{
		if (OnCallbackReceived != null)
		{
			// In editor mode the callback is dropped; otherwise it goes through
			// WebSocketProxy.AsyncToSyncInvoke instead of being called directly.
			if (!IsEditor) {
				WebSocketProxy.AsyncToSyncInvoke(()=>OnCallbackReceived(cb));
			}
		}
	}
    public void OnMessage(System.Object sender, MessageEventArgs e)
    {
		// Until a code arrives, frames that are not exactly one byte long are ignored; OK
		// completes at once, while other codes only act on later frames.
		if (!hasResponseCode)
		{
			if (e.RawData != null && e.RawData.Length == 1)
			{
				hasResponseCode = true;
				responseCode = e.RawData[0];
				switch (responseCode)
				{
					case (int)WSResponseCodeEnum.OK:
						NotifyCallback(new WSCallback(WSResponseCodeEnum.OK, receivedMessage));
						if (OnFinished != null)
						{
							OnFinished(false, null);
						}
						return;
				}
			}
		}
		else
		{
			switch (responseCode)
			{
				case (int)WSResponseCodeEnum.Error:
					NotifyCallback(new WSCallback(WSResponseCodeEnum.Error, null));
					if (OnFinished != null)
					{
						OnFinished(false, null);
					}
					break;
				case (int)WSResponseCodeEnum.OK:
					NotifyCallback(new WSCallback(WSResponseCodeEnum.OK, receivedMessage));
					if (OnFinished != null)
					{
						OnFinished(false, null);
					}
					break;
				case (int)WSResponseCodeEnum.MissingVersion:
					NotifyCallback(new WSCallback(WSResponseCodeEnum.Error, receivedMessage));
					if (OnFinished != null) {
						OnFinished(true, e.Data);
					}
					break;
				// The first frame after the code gives the part count in its first byte; later
				// frames are stored, so with a count of 2 the callback fires on the second stored
				// frame.
				case (int)WSResponseCodeEnum.Multipart:
					if (responseCount == 0)
					{
						responseCount = e.RawData[0];
					}
					else
					{
						receivedMessage.Add(e);

						if (receivedMessage.Count == responseCount)
						{
							NotifyCallback(new WSCallback(WSResponseCodeEnum.Multipart, receivedMessage));
							if (OnFinished != null)
							{
								OnFinished(false, null);
							}
						}
					}

					break;
			}
		}
    }
}
