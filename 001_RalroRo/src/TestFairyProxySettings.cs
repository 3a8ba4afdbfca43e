/*
 * Proxy settings adding one app token, stored as protobuf member 3.
 */
using System;
using ProtoBuf;

[Serializable][ProtoContract]
public class TestFairyProxySettings : ProxySettingsBase<TestFairyProxySettings>
{
    [ProtoMember(3)] public string AppToken;
}
