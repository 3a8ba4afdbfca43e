using System;
using ProtoBuf;

/// <summary>
/// An entry with its ID on each platform.
/// </summary>
[Serializable][ProtoContract]
[ProtoInclude(10, typeof(GameCenterLeaderboardEntry))]
public class PlatformDependentEntry
{
    [ProtoMember(1)] public string ID;
    [ProtoMember(2)] public string IPhoneID;
    [ProtoMember(3)] public string GoogleID;
    [ProtoMember(4)] public string AmazonID;
}
