using System;
using ProtoBuf;

/// <summary>
/// One web socket server the game can connect to.
/// </summary>
[Serializable][ProtoContract]
public class WebSocketEntry
{
    [ProtoMember(1)] public string URL;
    [ProtoMember(2)] public string Port;
}
