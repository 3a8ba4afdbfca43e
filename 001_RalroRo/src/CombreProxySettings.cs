using UnityEngine;
/// <summary>
/// The settings class passes its own type as the type argument of ProxySettingsBase.
/// </summary>
public class CombreProxySettings: ProxySettingsBase<CombreProxySettings> {
    public string ApiKey;

    public string SecretKey;

    public bool Debug;
}
