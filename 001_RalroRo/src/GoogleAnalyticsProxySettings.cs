using System;
using ProtoBuf;

[Serializable][ProtoContract]
public class GoogleAnalyticsProxySettings : ProxySettingsBase<GoogleAnalyticsProxySettings>
{
    [ProtoMember(3)] public string TrackingID;
    [ProtoMember(4)] public string AppName;
    [ProtoMember(5)] public string AppVersion;
}
