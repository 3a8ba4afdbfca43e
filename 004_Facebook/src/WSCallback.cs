/*
 * Pairs a WebSocket response code with the list of received message events it belongs to.
 */
using System.Collections.Generic;
using WebSocketSharp;

#region WSCallback

public class WSCallback
{
    public WSResponseCodeEnum code;
    public List<MessageEventArgs> args;
    public WSCallback(WSResponseCodeEnum code, List<MessageEventArgs> args)
    {
        this.code = code;
        this.args = args;
    }
}

#endregion
