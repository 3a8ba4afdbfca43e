using UnityEngine;

[System.Serializable]
public class RalroRoBundleMonoObjectRef
{
    public string GUID;

    /// <summary>
    /// LoadAsset runs on whatever Find returns, with no null check, so every GUID must match a
    /// loaded additional bundle.
    /// </summary>
    public T LoadAsset<T>() where T : Object
        => AssetBundles.Instance.AdditionalAssets.Find(RalroRoAssetBundle => RalroRoAssetBundle.GUID == GUID).LoadAsset<T>();
}
