/*
 * Sends queued binary requests to the game server over a single websocket, one at a time. Enqueue
 * adds a WSMessage and starts it if nothing is in flight. Sending opens the socket on demand, and
 * OnSocketOpen sends the waiting message once connected. When a message finishes, currentMessage
 * is cleared and the next send is scheduled through WebSocketProxy.AsyncToSyncInvoke. A socket
 * close reports ServerError to the message in flight, drops it, and moves on through the queue.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using WebSocketSharp;

public class WSClient
{
    bool isPlaying;

    WebSocket ws = null;
    /// <summary>
    /// The single message in flight. While it is non-null, TryToSendMessage sends nothing, so the
    /// queue advances only after the message finishes or the socket closes.
    /// </summary>
    WSMessage currentMessage = null;

    Queue<WSMessage> eventQueue = new Queue<WSMessage>();

    readonly object syncRoot = new object();

    bool isConnecting = false;

    public WSClient()
    {
        isPlaying = Application.isPlaying;
    }

    #region Properties

    public int RemainingMessageCount
    {
        get
        {
            return eventQueue.Count;
        }
    }

    /// <summary>
    /// True only when a socket exists, reports itself alive, is in the Open state and no connect is
    /// pending.
    /// </summary>
    bool IsAlive
    {
        get
        {
            return !(ws == null || !ws.IsAlive || isConnecting || ws.ReadyState != WebSocketState.Open);
        }
    }
    #endregion

    #region Connection

    /// <summary>
    /// The isConnecting guard stops repeated sends during a pending connect from opening a second
    /// socket. Handlers are attached before ConnectAsync so the open, error and close events reach
    /// this client.
    /// </summary>
    void Connect()
    {
        if (isConnecting)
            return;

        isConnecting = true;


        if (ws != null)
        {
            ws.OnMessage -= OnSocketMessage;
            ws.OnError -= OnSocketError;
            ws.OnClose -= OnSocketClose;
            ws.OnOpen -= OnSocketOpen;
            DisposeWS();
        }

        ws = new WebSocket(WebSocketProxy.WSUrl);
        ws.OnMessage += OnSocketMessage;
        ws.OnError += OnSocketError;
        ws.OnClose += OnSocketClose;
        ws.OnOpen += OnSocketOpen;

        try
        {
            ws.ConnectAsync();
        }
        catch(Exception e)
        {
            Debug.Log("Exception occoured while connecting to server: " + e.Message + " " + e.StackTrace);
        }
    }

	/// <summary>
	/// Tells the message in flight that the server failed, then closes and forgets the socket;
	/// OnSocketClose clears currentMessage afterwards.
	/// </summary>
	void OnConnectionFailed()
	{
		isConnecting = false;

        if(currentMessage != null && currentMessage.OnCallbackReceived != null)
		  currentMessage.OnCallbackReceived(new WSCallback(WSResponseCodeEnum.ServerError, null));

        DisposeWS();
	}
    #endregion

    #region Message Sending

    /// <summary>
    /// When the socket is not usable, this only starts a connection; the actual send happens when
    /// OnSocketOpen calls back here.
    /// </summary>
    void SendMessage()
    {
        if (!IsAlive)
            Connect();
        else
            currentMessage.Send(ws);
    }

    void TryToSendMessage()
    {
        lock (syncRoot)
        {
            if (eventQueue.Count > 0 && currentMessage == null)
            {
                currentMessage = eventQueue.Dequeue();
                SendMessage();
            }
        }
    }

    #endregion

    #region Socket Handlers

    void OnSocketOpen(object sender, EventArgs e)
    {
        WebSocketProxy.LogSync("Socket Opened" + eventQueue.Count);
        isConnecting = false;
        SendMessage();
    }

    void OnSocketMessage(object sender, MessageEventArgs e)
    {
        currentMessage.OnMessage(sender, e);
    }

    void OnSocketError(object sender, ErrorEventArgs e)
    {
        WebSocketProxy.LogSync("Socket Error: " + e.Message + "\n" + e.Exception + eventQueue.Count);
    }

    /// <summary>
    /// Every close, including a failed connect, fails the message in flight and then tries the next
    /// queued message at once, which opens a fresh socket.
    /// </summary>
    void OnSocketClose(object sender, WebSocketSharp.CloseEventArgs e)
    {
       WebSocketProxy.LogSync("Socket Closed: " + e.Code + " " + e.Reason + eventQueue.Count);

       lock (syncRoot)
       {
       isConnecting = false;
	   DisposeWS();

		OnConnectionFailed();
		currentMessage = null;
		TryToSendMessage();
       }
    }

    #endregion

    #region Enqueue (Async to Sync)

    /// <summary>
    /// Queue order is send order; a message added while another is in flight waits for
    /// OnMessageFinish or a close.
    /// </summary>
    void Enqueue(WSMessage wSMessage)
	{
		lock (syncRoot)
		{
			eventQueue.Enqueue(wSMessage);
			TryToSendMessage();
		}
	}

    public void Enqueue(Action<WSCallback> callback, byte[] header, params byte[][] messages)
    {
        Enqueue(new WSMessage(callback, OnMessageFinish, header, messages));
    }

    void OnMessageFinish(bool error, string errorMessage)
    {
        if(error)
          WebSocketProxy.LogSync("Error message received: " + errorMessage + eventQueue.Count);

        currentMessage = null;

        // currentMessage is cleared at once, but the next send is deferred through
        // AsyncToSyncInvoke, so an Enqueue that arrives first may start the next message itself.
        WebSocketProxy.AsyncToSyncInvoke(() =>
        {
            TryToSendMessage();
        });
    }

    #endregion


	/// <summary>
	/// Closes the socket only while a message is in flight; an idle client keeps its socket.
	/// </summary>
	public void TryToDispose()
	{
		if (currentMessage != null)
		{
			DisposeWS();
		}
	}

	/// <summary>
	/// Later calls find ws null and do nothing.
	/// </summary>
	public void DisposeWS()
	{
        Debug.Log("DisposeWS");
		if (ws != null)
		{
			ws.Close();
            Debug.Log("DisposeWS Closing Socket");

			ws = null;
		}
	}
}
