/*
 * Proxy settings adding web socket server entries and a selected-entry number, as protobuf members
 * 4 and 3.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

[Serializable][ProtoContract]
public class WebSocketProxySettings : ProxySettingsBase<WebSocketProxySettings>
{
    [ProtoMember(3)] public int SelectedEntry;
    [ProtoMember(4)] public List<WebSocketEntry> Entries = new List<WebSocketEntry>();
}
