/*
 * Protobuf-serializable Facebook settings: whether to initialize and log in, which profile data to
 * fetch after login, and an app token.
 */
using System;
using ProtoBuf;

[Serializable][ProtoContract]
public class FacebookProxySettings : ProxySettingsBase<FacebookProxySettings>
{
    [ProtoMember(3)] public bool InitAndLogin;
    [ProtoMember(4)] public bool GetNameAfterLogin;
    [ProtoMember(5)] public bool GetEmailAfterLogin;
    [ProtoMember(6)] public bool GetFriendsAfterLogin;
    [ProtoMember(7)] public string AppToken;
}
