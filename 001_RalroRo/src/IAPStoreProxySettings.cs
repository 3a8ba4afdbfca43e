using System;
using System.Collections.Generic;
using ProtoBuf;

[Serializable][ProtoContract]
public class IAPStoreProxySettings : ProxySettingsBase<IAPStoreProxySettings>
{
    [ProtoMember(3)] public string GooglePlayId;
    [ProtoMember(4)] public List<IAPStoreProduct> Products = new List<IAPStoreProduct>();
}
