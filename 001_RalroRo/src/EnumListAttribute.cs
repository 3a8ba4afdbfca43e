using UnityEngine;
using System;

/// <summary>
/// Holds the enum Type that an inspector list should use.
/// </summary>
public class EnumListAttribute : PropertyAttribute
{
    public readonly Type Enum;
    public EnumListAttribute(Type E)
    {
        Enum = E;
    }
}
