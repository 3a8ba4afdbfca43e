using System;
using System.Collections;

/// <summary>
/// A content bundle listed in AssetBundles. InBuild bundles ship inside the build; the others would
/// be downloaded by Update. No bundle is downloaded here: Update reports the bundle as loaded and
/// ends at once.
/// </summary>
[Serializable]
public class RalroRoBundle
{
    public bool InBuild = true;

    public bool NeedToDownload
    {
        get { return false; }
    }

    public void OnSceneChanged()
    {
    }

    public IEnumerator Update(Action<string, float> percentage, Action<string> onError, Action<bool> bundleWasLoaded)
    {
        bundleWasLoaded(true);
        yield break;
    }
}
