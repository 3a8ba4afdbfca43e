using System;
using ProtoBuf;

/// <summary>
/// One product of the store, with its ID on each platform.
/// </summary>
[Serializable][ProtoContract]
public class IAPStoreProduct
{
    [ProtoMember(1)] public string ID;
    [ProtoMember(2)] public IAPStoreEntryProductType Type;
    [ProtoMember(3)] public string IPhoneID;
    [ProtoMember(4)] public string GoogleID;
    [ProtoMember(5)] public string AmazonID;
    [ProtoMember(6)] public string FacebookObjectURL;
    [ProtoMember(7)] public float DefaultPriceInUSD;
    [ProtoMember(8)] public float DefaultPriceInEUR;
}
