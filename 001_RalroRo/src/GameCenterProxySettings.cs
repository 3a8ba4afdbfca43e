using System;
using System.Collections.Generic;
using ProtoBuf;

[Serializable][ProtoContract]
public class GameCenterProxySettings : ProxySettingsBase<GameCenterProxySettings>
{
    [ProtoMember(3)] public bool MockEditorAuthenticate;
    [ProtoMember(4)] public string EditorUserName;
    [ProtoMember(5)] public string EditorUserID;
    [ProtoMember(6)] public bool EditorUnderage;
    [ProtoMember(7)] public bool AutoSignIn;
    [ProtoMember(8)] public string GooglePlayId;
    [ProtoMember(9)] public string AmazonId;
    [ProtoMember(10)] public AndroidPlatformEnum AndroidPlatform;
    [ProtoMember(11)] public List<GameCenterLeaderboardEntry> LeaderboardEntries = new List<GameCenterLeaderboardEntry>();
}
