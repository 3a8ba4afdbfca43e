/*
 * The network handler behind NetworkHandler.Instance (ProtoLoader's server-side settings fetch),
 * over WebSocketProxy: a request is one web socket message, and its answer is the first argument
 * of a multipart reply, as text (Data) and as bytes (RawData). Any other reply is a failure.
 * Installed at load when the web socket settings allow it; otherwise NetworkHandler.Instance stays
 * null and ProtoLoader keeps its local settings.
 */
using System;
using UnityEngine;

public class WebSocketNetworkHandler : INetworkHandler
{
    [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
    public static void Initialize()
    {
        if (ProtoLoader<WebSocketProxySettings>.Instance.Allowed)
            NetworkHandler.Instance = new WebSocketNetworkHandler();
    }

    /// <summary>
    /// The callback runs on the main thread (a failed connection reports from the socket's thread).
    /// </summary>
    public void Send(Action<NetworkResponse> callback, byte[] header, params byte[][] messages)
    {
        WebSocketProxy.Send(result =>
        {
            var response = ToResponse(result);
            WebSocketProxy.AsyncToSyncInvoke(() => callback(response));
        }, header, messages);
    }

    static NetworkResponse ToResponse(WSCallback result)
    {
        var response = new NetworkResponse();
        if (result != null && result.code == WSResponseCodeEnum.Multipart && result.args != null && result.args.Count > 0)
        {
            response.Success = true;
            response.Data = result.args[0].Data;
            response.RawData = result.args[0].RawData;
        }
        return response;
    }
}
