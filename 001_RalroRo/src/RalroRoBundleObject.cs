using System;
using FlatBufferClasses;
using ProtoBuf;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// An asset inside a bundle, found by its GUID in the bundle with BundleID. No bundle ships with
/// this build: there is no manifest entry, loading answers null.
/// </summary>
[Serializable][ProtoContract]
public class RalroRoBundleObject
{
    [ProtoMember(10)] public string GUID;
    [ProtoMember(20)] public int BundleID;

    public RalroRoBundleManifestEntry Manifest
    {
        get { return null; }
    }

    public T LoadAsset<T>() where T : Object
    {
        return null;
    }

    public void LoadAssetAsync<T>(Action<T> onLoaded) where T : Object
    {
        onLoaded(null);
    }

    public void Unload()
    {
    }
}
