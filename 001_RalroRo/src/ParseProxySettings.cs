/*
 * Adds ApplicationID and DotNetKey as proto members 3 and 4, after the base's two flags.
 */
using System;
using ProtoBuf;

[Serializable][ProtoContract]
public class ParseProxySettings : ProxySettingsBase<ParseProxySettings>
{
    [ProtoMember(3)] public string ApplicationID;
    [ProtoMember(4)] public string DotNetKey;
}
