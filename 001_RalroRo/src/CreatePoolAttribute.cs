using System;
using UnityEngine;

/// <summary>
/// This attribute may only be placed on classes.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public class CreatePoolAttribute : System.Attribute
{
    public string Name;
}
