/*
 * Lazily loaded asset that lists content bundles, split by InBuild into those shipped in the build
 * and external ones. It downloads the external ones in sequence on a shared coroutine runner,
 * reporting progress to the percentage callback as a label and a fraction.
 */
using System;
using System.Collections.Generic;


using UnityEngine;

using Object = UnityEngine.Object;
using System.Collections;

public class AssetBundles : ScriptableObject
{
    private const string AssetName = "AssetBundles";

    private const string AssetPath = "Resources/";

    private const string Extension = ".asset";

    public int Version;

    public List<RalroRoBundle> Bundles = new List<RalroRoBundle>();

    public List<RalroRoBundleObject> AdditionalAssets = new List<RalroRoBundleObject>();

    public List<RalroRoBundle> ExternalBundles
    {
        get
        {
            // Builds a new filtered list on every access.
            return Bundles.FindAll(b => !b.InBuild);
        }
    }

    public List<RalroRoBundle> InternalBundles
    {
        get
        {
            return Bundles.FindAll(b => b.InBuild);
        }
    }

    private static AssetBundles instance;

    public static AssetBundles Instance
    {
        get
        {
            if (instance == null)
            {
                instance = ScriptableObjectHelper.CreateOrLoadInstance<AssetBundles>();
            }

            return instance;
        }
    }

    public static void OnSceneChanged()
    {
        // Only external bundles are notified.
        foreach (var bundle in Instance.ExternalBundles)
        {
            bundle.OnSceneChanged();
        }
    }


    public static List<RalroRoBundle> GetBundlesNeedToDownload()
    {
        return Instance.Bundles.FindAll(b => !b.InBuild && b.NeedToDownload);
    }

    public static Coroutine DownloadNeededBundles(System.Action<string, float> percentage, System.Action<bool> bundleWasLoaded)
    {
        return RalroRoSingleton<CoroutineHandler>.Instance.StartCoroutine(DownloadAllCoroutine(percentage, bundleWasLoaded));
    }

    private static IEnumerator DownloadAllCoroutine(System.Action<string, float> percentage, System.Action<bool> bundleWasLoaded)
    {
        var bundlesCount = Instance.ExternalBundles.Count;
        for (int i = 0, n = bundlesCount; i < n; i++)
        {
            var bundle = Instance.ExternalBundles[i];
            // The fraction is reported before each bundle, so 4 bundles give 0, 0.25, 0.5 and
            // 0.75; no final 1 is sent here.
            percentage("loading...", (float)i / bundlesCount);
            // Each bundle's Update is awaited before the next begins, so bundles run one at a
            // time. Every external bundle is passed, not only those with NeedToDownload set.
            yield return bundle.Update(percentage, null, bundleWasLoaded);
        }
    }
}
