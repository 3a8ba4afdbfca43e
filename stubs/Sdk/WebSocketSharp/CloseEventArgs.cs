// Stand-in for websocket-sharp's CloseEventArgs: the close status of the stand-in WebSocket (1006 when the connection was lost or never made).
using System;

namespace WebSocketSharp
{
    public class CloseEventArgs : EventArgs
    {
        internal CloseEventArgs(ushort code, string reason)
        {
            Code = code;
            Reason = reason ?? string.Empty;
        }

        public ushort Code { get; private set; }

        public string Reason { get; private set; }
    }
}
