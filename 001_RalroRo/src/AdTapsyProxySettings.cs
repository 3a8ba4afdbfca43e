/// <summary>
/// Holds separate Android and iOS app id strings through ProxySettingsBase.
/// </summary>
public class AdTapsyProxySettings : ProxySettingsBase<AdTapsyProxySettings>
{
    public string AndroidAppId;
    public string iOSAppId;
}
