using System;

/// <summary>
/// Marker attribute limited to classes; it holds no data.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public class DeepCloneAttribute : Attribute
{
}
