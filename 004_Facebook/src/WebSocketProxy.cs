/*
 * Static entry point to the game server's web socket (TinyCloud, ProtoLoaderBase, the network
 * handler of ProtoLoader). Requests go through a small pool of WSClients, each sending one
 * message at a time; the server is the settings' selected entry. Replies and socket events arrive
 * on the socket's threads: AsyncToSyncInvoke queues work for the main thread, where the proxy's
 * WebSocketBehaviour runs the queue once a frame. When the settings do not allow the proxy, every
 * request is answered with ServerError.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class WebSocketProxy
{
    /// <summary>
    /// Method id byte that starts a save upload (SendClassBackup).
    /// </summary>
    public const byte MethodIDClassBackup = 1;

    /// <summary>
    /// Clients the proxy sends through; a new one is opened while every client has messages
    /// waiting, up to this many.
    /// </summary>
    public const int MaxClientCount = 3;

    public static List<WSClient> ClientPool = new List<WSClient>();

    static readonly object queueLock = new object();
    static List<Action> queuedActions = new List<Action>();
    static List<Action> runningActions = new List<Action>();

    static WebSocketBehaviour behaviour;

    #region Plugin Standards

    /// <summary>
    /// Creates the main-thread runner before the first scene loads, so callbacks queued from any
    /// thread have somewhere to run.
    /// </summary>
    [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
    public static void InitializePlugin()
    {
        if (behaviour != null)
            return;

        var go = new GameObject("WebSocketProxy");
        GameObject.DontDestroyOnLoad(go);
        behaviour = go.AddComponent<WebSocketBehaviour>();
        behaviour.AsynToSyncEnumerator = RunQueuedActions();
    }

    #endregion

    public static string WSUrl
    {
        get
        {
            var settings = ProtoLoader<WebSocketProxySettings>.Instance;
            var entry = settings.Entries[settings.SelectedEntry];
            return string.IsNullOrEmpty(entry.Port) ? entry.URL : entry.URL + ":" + entry.Port;
        }
    }

    #region Sending

    /// <summary>
    /// Sends the method header and its arguments; callback gets the reply on the main thread.
    /// </summary>
    public static void Send(Action<WSCallback> callback, byte[] methodHeader, params byte[][] payload)
    {
        if (!ProtoLoader<WebSocketProxySettings>.Instance.Allowed)
        {
            if (callback != null)
                AsyncToSyncInvoke(() => callback(new WSCallback(WSResponseCodeEnum.ServerError, null)));
            return;
        }
        GetClient().Enqueue(callback, methodHeader, payload);
    }

    /// <summary>
    /// Uploads a save: user id, serializer version, type name, the serialized bytes and the save's
    /// time stamp.
    /// </summary>
    public static void SendClassBackup(Action<WSCallback> callback, string userID, byte serializerVersion, string typeName, byte[] data, string timeStamp)
    {
        Send(callback, new byte[] { MethodIDClassBackup },
            Encode(userID),
            new byte[] { serializerVersion },
            Encode(typeName),
            data,
            Encode(timeStamp));
    }

    public static byte[] Encode(string s)
    {
        return Encoding.UTF8.GetBytes(s ?? string.Empty);
    }

    static WSClient GetClient()
    {
        WSClient client = null;
        for (int i = 0; i < ClientPool.Count; i++)
        {
            if (client == null || ClientPool[i].RemainingMessageCount < client.RemainingMessageCount)
                client = ClientPool[i];
        }
        if (client == null || (client.RemainingMessageCount > 0 && ClientPool.Count < MaxClientCount))
        {
            client = new WSClient();
            ClientPool.Add(client);
        }
        return client;
    }

    #endregion

    #region Main thread

    /// <summary>
    /// Runs the action on the main thread during the next frame; safe to call from any thread.
    /// </summary>
    public static void AsyncToSyncInvoke(Action action)
    {
        lock (queueLock)
        {
            queuedActions.Add(action);
        }
    }

    /// <summary>
    /// Logs from the main thread (socket events arrive on other threads).
    /// </summary>
    public static void LogSync(string message)
    {
        AsyncToSyncInvoke(() => Debug.Log(message));
    }

    static IEnumerator RunQueuedActions()
    {
        while (true)
        {
            lock (queueLock)
            {
                var swap = runningActions;
                runningActions = queuedActions;
                queuedActions = swap;
            }
            for (int i = 0; i < runningActions.Count; i++)
            {
                runningActions[i]();
            }
            runningActions.Clear();
            yield return null;
        }
    }

    #endregion
}
