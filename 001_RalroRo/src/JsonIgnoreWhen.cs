using System;

[Flags]
public enum JsonIgnoreWhen
{
    Serializing = 1,
    Deserializing = 2,
    Serialization = Serializing
}
