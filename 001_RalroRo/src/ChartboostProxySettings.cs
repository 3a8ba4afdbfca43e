/*
 * Protobuf-serializable Chartboost settings that add no fields to ProxySettingsBase.
 */
using System;
using ProtoBuf;

[Serializable][ProtoContract]
public class ChartboostProxySettings : ProxySettingsBase<ChartboostProxySettings>
{
}
