/*
 * Extension methods run a protobuf TypeModel over a MemoryStream to turn objects into bytes and
 * back. ProtobufSerializer is a singleton ISerializer built on a shared TypeModel, which it finds
 * lazily as a type whose name ends in "ProtoSerializer" and creates through Activator. Saves go
 * through FileHelper.TryWriteAllBytes. Loads return false instead of throwing when the file is
 * missing, unreadable, too short or fails to deserialize.
 */
using System;
using System.IO;
using RalroRo.Helpers;
using ProtoBuf;
using UnityEngine;
using Object = System.Object;

public static class ProtobufExtension{
    public static byte[] SerializeProtoObject(this ProtoBuf.Meta.TypeModel serializer, Object obj)
    {
        using (MemoryStream dataStream = new MemoryStream())
        {
            // With a null model nothing is written, so an empty array is returned.
            if(serializer !=null) serializer.Serialize(dataStream, obj);
            return dataStream.ToArray();
        }
    }

    // Deserialize an object from a byte array
    public static T DeserializeProtoObject<T>(this ProtoBuf.Meta.TypeModel serializer, byte[] bytes)
    {
        using (MemoryStream dataStream = new MemoryStream(bytes))
        {
            // A null existing instance makes the model build a fresh object of type T.
            return (T)serializer.Deserialize(dataStream, null, typeof(T));
        }
    }

    public static object DeserializeProtoObject(this ProtoBuf.Meta.TypeModel serializer, Type t, byte[] bytes)
    {
        using (MemoryStream dataStream = new MemoryStream(bytes))
        {
            return serializer.Deserialize(dataStream, null,t);
        }
    }
}

public class ProtobufSerializer : BasicSingleton<ProtobufSerializer>, ISerializer
{
    #region ISerializer Implementation

    public const byte Version = 0x02;

    public byte VersionNumber { get { return Version; } }

    //Used by ProtoLoader
    public static ProtoBuf.Meta.TypeModel s_Serializer;
    public static ProtoBuf.Meta.TypeModel Serializer { 
        get {
            // Resolution is tried again on each access until it succeeds; while no type is found,
            // errors are logged and null is returned.
            if(s_Serializer == null)
            {
                var type = AssemblyTypeResolver.ResolveClassByNameEnding("ProtoSerializer");
                if (type != null)
                {
                    s_Serializer = (ProtoBuf.Meta.TypeModel) Activator.CreateInstance(type);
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
        set
        {
            s_Serializer = value;
        }
    }

    /// <summary>
    /// Returns null both for a missing file and for any read exception.
    /// </summary>
    private byte[] LoadFile(Type t, string fileName)
    {
        try
        {
            return File.Exists(fileName)
                ? FileHelper.ReadAllBytes(fileName)
                : null;
        }
        catch
        {
            Debug.Log("ERROR van a mentésben, új Class létrehozvan.");
            return null;
        }
    }

	public bool Save(Type t, Object o, string fileName)
    {
		// A null object writes a zero-length file rather than skipping the write.
		return FileHelper
			.TryWriteAllBytes(fileName,
				(o != null
					? Serializer
						.SerializeProtoObject(o)
					: new byte[0])
		);
    }

    /// <summary>
    /// The interface version drops the success result.
    /// </summary>
    void ISerializer.Save(Type t, Object o, string fileName)
    {
        Save(t, o, fileName);
    }

    public bool Save(Type t, byte[] serializedData, string fileName)
    {
		return FileHelper
			.TryWriteAllBytes(fileName,
				(serializedData != null
					? serializedData
					: new byte[0])
		);
    }
    public bool TryLoad(Type t, ref object returnType, string fileName)
    {
        var data = LoadFile(t, fileName);
        // Files of two bytes or fewer count as no data; for example, the empty file written by
        // Save(null) returns false and leaves returnType untouched.
        if (data != null && data.Length > 2)
        {
            try
            {
                returnType = Serializer.DeserializeProtoObject(t, data);
                return true;
            }
            catch (Exception e)
            {
                // Deserialization failures are logged with the model's null state and the stack
                // trace, then reported as false.
                Debug.Log("Error while loading type: " + t + " from: " + fileName + " " + Serializer.PrintIsNull());
                Debug.LogError("Error message: " + e.Message + System.Environment.NewLine + "StackTrace:" + System.Environment.NewLine + e.StackTrace + System.Environment.NewLine + "Source:" + System.Environment.NewLine + e.Source);
                return false;
            }

        }
        return false;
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


    public object DeepClone(System.Object o)
    {
        // The copy is made by a serialize and deserialize round trip through the model.
        return Serializer.DeepClone(o);
    }

    #endregion
}
