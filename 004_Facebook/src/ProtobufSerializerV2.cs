using System;
using System.IO;
using RalroRo.Helpers;
using ProtoBuf.Meta;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class ProtobufSerializerV2 : BasicSingleton<ProtobufSerializerV2>, ISerializer
{
    public const byte Version = 2;

    public static new TypeModel s_Serializer;

    public ProtobufSerializerV2()
    {
    }

    public byte VersionNumber { get { return Version; } }

    /// <summary>
    /// The model is resolved by reflection on first use. A null result is logged loudly but still
    /// returned, so callers fail later.
    /// </summary>
    public static new TypeModel Serializer
    {
        get
        {
            if (s_Serializer == null)
            {
                if (ProtoLoader<ProtobufProxySettings>.Instance.Version2Script)
                {
                    Debug.LogError("Script serializer is not initialized correctly. Trying to get class with reflection");
                }

                // Picks the first type whose name ends in "ProtoSerializer" and expects it to
                // derive from TypeModel.
                Type t = AssemblyTypeResolver.ResolveClassByNameEnding("ProtoSerializer");
                if (t != null)
                {
                    s_Serializer = (TypeModel)Activator.CreateInstance(t);
                }

                if (s_Serializer == null)
                {
                    Debug.LogError("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
                    Debug.LogError("!!!!!!!!!!!!! ERROR !!!!!!!!!!!!");
                    Debug.LogError("!Serializer is not initialized!!");
                    Debug.LogError("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
                }
            }
            return s_Serializer;
        }
        set { s_Serializer = value; }
    }

    private byte[] LoadFile(Type t, string fileName)
    {
        try
        {
            // A missing file or a read error both give null, which TryLoad treats as nothing to
            // load.
            return File.Exists(fileName) ? FileHelper.ReadAllBytes(fileName) : null;
        }
        catch
        {
            Debug.Log("ERROR van a mentésben, új Class létrehozvan.");
            return null;
        }
    }

    public void Save(Type t, object o, string fileName)
    {
        // A null object is saved as an empty file, not deleted.
        FileHelper.WriteAllBytes(fileName, o != null ? Serializer.SerializeProtoObject(o) : new byte[0]);
    }

    public void Save(Type t, byte[] serializedData, string fileName)
    {
        FileHelper.WriteAllBytes(fileName, serializedData != null ? serializedData : new byte[0]);
    }

    public bool TryLoad(Type t, ref object returnType, string fileName)
    {
        var streamData = LoadFile(t, fileName);
        // Empty files are treated as nothing to load, so a blank save counts as a failed
        // load.
        if (streamData != null && streamData.Length > 0)
        {
            try
            {
                // On failure, returnType is left untouched and false is returned, so the caller
                // keeps its default.
                returnType = Serializer.DeserializeProtoObject(t, streamData);
                return true;
            }
            catch (Exception e)
            {
                Debug.Log("Error while loading type: " + t + " from: " + fileName + " " + Serializer.PrintIsNull());
                Debug.LogError("Error message: " + e.Message + Environment.NewLine + "StackTrace:" + Environment.NewLine + e.StackTrace + Environment.NewLine + "Source:" + Environment.NewLine + e.Source);
                return false;
            }
        }
        else
        {
            return false;
        }
    }

    public bool IsSerializable(Type t)
    {
        return Serializer.CanSerialize(t);
    }

    public byte[] SerializeObject(object o)
    {
        return Serializer.SerializeProtoObject(o);
    }

    public object DeserializeObject(Type t, byte[] b)
    {
        return Serializer.DeserializeProtoObject(t, b);
    }

    public T DeserializeObject<T>(byte[] b)
    {
        return Serializer.DeserializeProtoObject<T>(b);
    }

    public object DeepClone(object o)
    {
        return Serializer.DeepClone(o);
    }
}
