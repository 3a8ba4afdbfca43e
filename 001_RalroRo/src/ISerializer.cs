using System;

/// <summary>
/// A save format: StorageManager picks the first of its Serializers that can serialize a type.
/// </summary>
public interface ISerializer
{
    byte VersionNumber { get; }

    T DeserializeObject<T>(byte[] b);


    void Save(Type t, object o, string fileName);

    byte[] SerializeObject(object o);

    bool TryLoad(Type t, ref object returnType, string fileName);

    bool IsSerializable(Type t);
}
