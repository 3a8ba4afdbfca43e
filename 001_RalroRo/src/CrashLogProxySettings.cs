using System;
using ProtoBuf;
using UnityEngine;

/// <summary>
/// Settings of the build.
/// Example: o.Preload();o.Fetch();var r = o.InBuild;
/// </summary>
[Serializable][ProtoContract]
public class CrashLogProxySettings:ProxySettingsBase<CrashLogProxySettings>
{
    [ProtoMember(3)]public string ReportId;
}
