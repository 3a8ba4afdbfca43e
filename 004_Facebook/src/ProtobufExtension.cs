using System.IO;
using ProtoBuf.Meta;
using UnityEngine;

public static class ProtobufExtension
{
    /// <summary>
    /// A null model yields an empty array instead of throwing.
    /// </summary>
    public static byte[] SerializeProtoObject(this TypeModel serializer, object obj)
    {
        using (var memStream = new MemoryStream())
        {
            if (serializer != null)
            {
                serializer.Serialize(memStream, obj);
            }
            return memStream.ToArray();
        }
    }

    /// <summary>
    /// The stream is disposed once the object is built; the result does not depend on it.
    /// </summary>
    public static T DeserializeProtoObject<T>(this TypeModel serializer, byte[] bytes)
    {
        using (var memStream = new MemoryStream(bytes))
        {
            return (T)serializer.Deserialize(memStream, null, typeof(T));
        }
    }

    public static object DeserializeProtoObject(this TypeModel serializer, System.Type t, byte[] bytes)
    {
        using (var memStream = new MemoryStream(bytes))
        {
            return serializer.Deserialize(memStream, null, t);
        }
    }
}
