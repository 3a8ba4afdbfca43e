using System;
using System.Collections.Generic;
using System.IO;
using RalroRo.Helpers;
using UnityEngine;

/// <summary>
/// Keeps one loaded object per save type and writes it to Documents through the first serializer
/// that can serialize its type.
/// </summary>
public static class StorageManager
{
    /// <summary>
    /// Set by StorageManagerGenerated before the first scene loads.
    /// </summary>
    public static ISerializer[] Serializers;

    private static readonly Dictionary<Type, object> s_Data = new Dictionary<Type, object>();

    /// <summary>
    /// The cached object of type T; on first use it is loaded from its save file, or created new
    /// when there is none or it can't be read. Either way OnReBuild then brings it to the current
    /// version (a new TinyData starts at Version 0).
    /// </summary>
    public static T Data<T>() where T : class, new()
    {
        object data;
        if (s_Data.TryGetValue(typeof(T), out data))
        {
            return (T)data;
        }

        data = null;
        var serializer = GetSerializerForType(typeof(T));
        if (serializer == null || !serializer.TryLoad(typeof(T), ref data, GetFileName(typeof(T))) || !(data is T))
        {
            data = new T();
            var createNew = data as IOnCreateNew;
            if (createNew != null)
            {
                createNew.OnCreateNew();
            }
        }

        ReBuild(data);
        s_Data[typeof(T)] = data;
        return (T)data;
    }

    private static void ReBuild(object data)
    {
        var rebuild = data as IOnReBuild;
        if (rebuild != null)
        {
            rebuild.OnReBuild();
        }
    }

    /// <summary>
    /// Writes the cached object of type T. toCloud asks for the platform's cloud backup of the
    /// file, which this build has none of.
    /// </summary>
    public static void Save<T>(bool toCloud)
    {
        object data;
        if (s_Data.TryGetValue(typeof(T), out data))
        {
            Save(typeof(T), data);
        }
    }

    public static void SaveAll()
    {
        foreach (var pair in s_Data)
        {
            Save(pair.Key, pair.Value);
        }
    }

    /// <summary>
    /// Replaces the cached object of type T, brought to the current version as a loaded one is;
    /// firstPersistent or forceSave writes it at once.
    /// </summary>
    public static void Set<T>(T data, bool firstPersistent = false, bool forceSave = false)
    {
        ReBuild(data);
        s_Data[typeof(T)] = data;
        if (firstPersistent || forceSave)
        {
            Save(typeof(T), data);
        }
    }

    public static bool HasLocalSave<T>()
    {
        return File.Exists(GetFileName(typeof(T)));
    }

    public static ISerializer GetSerializerForType(Type t)
    {
        for (int i = 0; i < Serializers.Length; i++)
        {
            if (Serializers[i].IsSerializable(t))
            {
                return Serializers[i];
            }
        }
        Debug.LogError("No serializer for type: " + t);
        return null;
    }

    public static string GetFileName(Type t)
    {
        return PathHelper.Documents + t.Name + ".save";
    }

    private static void Save(Type t, object data)
    {
        var serializer = GetSerializerForType(t);
        if (serializer != null)
        {
            serializer.Save(t, data, GetFileName(t));
        }
    }
}
