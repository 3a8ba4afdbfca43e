using System;
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;
using RalroRo.Helpers;
using UnityEngine;

/// <summary>
/// Saves objects as UTF-8 JSON of their public fields and properties, leaving out the members
/// marked [JsonIgnore].
/// </summary>
public class JsonSerializer : BasicSingleton<JsonSerializer>, ISerializer
{
    public const byte Version = 1;

    public byte VersionNumber { get { return Version; } }

    private static JsonSerializerOptions s_Options;

    private static JsonSerializerOptions Options
    {
        get
        {
            if (s_Options == null)
            {
                var resolver = new DefaultJsonTypeInfoResolver();
                resolver.Modifiers.Add(ApplyJsonIgnore);
                s_Options = new JsonSerializerOptions { IncludeFields = true, TypeInfoResolver = resolver };
            }
            return s_Options;
        }
    }

    private static void ApplyJsonIgnore(JsonTypeInfo typeInfo)
    {
        for (int i = 0; i < typeInfo.Properties.Count; i++)
        {
            var property = typeInfo.Properties[i];
            var member = property.AttributeProvider as MemberInfo;
            var ignore = member != null ? member.GetCustomAttribute<JsonIgnoreAttribute>() : null;
            if (ignore == null)
            {
                continue;
            }
            if ((ignore.When & JsonIgnoreWhen.Serializing) != 0)
            {
                property.ShouldSerialize = (o, v) => false;
            }
            if ((ignore.When & JsonIgnoreWhen.Deserializing) != 0)
            {
                property.Set = null;
            }
        }
    }

    public T DeserializeObject<T>(byte[] b)
    {
        return (T)DeserializeObject(typeof(T), b);
    }

    public object DeserializeObject(Type t, byte[] b)
    {
        return System.Text.Json.JsonSerializer.Deserialize(b, t, Options);
    }

    public void Save(Type t, object o, string fileName)
    {
        FileHelper.WriteAllBytes(fileName, o != null ? SerializeObject(o) : new byte[0]);
    }

    public byte[] SerializeObject(object o)
    {
        return System.Text.Json.JsonSerializer.SerializeToUtf8Bytes(o, o.GetType(), Options);
    }

    public bool TryLoad(Type t, ref object returnType, string fileName)
    {
        byte[] data;
        try
        {
            data = File.Exists(fileName) ? FileHelper.ReadAllBytes(fileName) : null;
        }
        catch
        {
            return false;
        }
        if (data != null && data.Length > 2)
        {
            try
            {
                returnType = DeserializeObject(t, data);
                return true;
            }
            catch (Exception e)
            {
                Debug.LogError("Error while loading type: " + t + " from: " + fileName + " " + e.Message);
                return false;
            }
        }
        return false;
    }

    /// <summary>
    /// Takes any type: it stands after the protobuf serializer, so it gets the types that one
    /// can't serialize.
    /// </summary>
    public bool IsSerializable(Type t)
    {
        return true;
    }
}
