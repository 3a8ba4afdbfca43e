using System;
using ProtoBuf;

[Serializable][ProtoContract]
public class IQUProxySettings : ProxySettingsBase<IQUProxySettings>
{
    [ProtoMember(3)] public string ApiKey;
    [ProtoMember(4)] public string ApiSecret;
    [ProtoMember(5)] public bool Payable;
}
