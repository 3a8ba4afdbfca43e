// Stand-in for websocket-sharp's WebSocketState: the states of the stand-in WebSocket.
namespace WebSocketSharp
{
    public enum WebSocketState : ushort
    {
        Connecting = 0,
        Open = 1,
        Closing = 2,
        Closed = 3
    }
}
