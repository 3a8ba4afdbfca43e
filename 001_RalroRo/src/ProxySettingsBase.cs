using System;
using ProtoBuf;
using UnityEngine;

/// <summary>
/// Base of a service's settings, loaded by ProtoLoader: whether the service runs, and whether it
/// runs in the editor too.
/// </summary>
[Serializable]
public abstract class ProxySettingsBase<T> : ProtoLoader<T>
    where T : ProxySettingsBase<T>, new()
{
    [ProtoMember(1)] public bool IsEnabled;
    [ProtoMember(2)] public bool AllowedInEditor;

    public bool Enabled
    {
        get { return IsEnabled; }
    }

    public bool Allowed
    {
        get { return IsEnabled && (!Application.isEditor || AllowedInEditor); }
    }
}
