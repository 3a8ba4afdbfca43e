using System;
using System.IO;
using RalroRo.Helpers;
using UnityEngine;
using Debug = UnityEngine.Debug;

/// <summary>
/// Every method returns null, false or default, so IsSerializable never selects this serializer.
/// </summary>
public class ProtobufSerializerV3 : BasicSingleton<ProtobufSerializerV3>, ISerializer
{
    /// <summary>
    /// VersionNumber reports 0 here, where V2 reports 2.
    /// </summary>
    public const byte Version = 0;

    public ProtobufSerializerV3()
    {
    }

    public byte VersionNumber { get { return Version; } }

    public object DeserializeObject(Type t, byte[] b)
    {
        return null;
    }

    public T DeserializeObject<T>(byte[] b)
    {
        return default(T);
    }

    public bool IsSerializable(Type t)
    {
        return false;
    }

    public void Save(Type t, object o, string fileName)
    {
    }

    public byte[] SerializeObject(object o)
    {
        return null;
    }

    private byte[] LoadFile(Type t, string fileName)
    {
        try
        {
            return File.Exists(fileName) ? FileHelper.ReadAllBytes(fileName) : null;
        }
        catch
        {
            Debug.Log("ERROR van a mentésben, új Class létrehozvan.");
            return null;
        }
    }

    public bool TryLoad(Type t, ref object returnType, string fileName)
    {
        return false;
    }
}
