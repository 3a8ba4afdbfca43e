/*
 * Marks an int field that holds an ID4; BaseType names the class whose static ID4 fields list the
 * values to choose from.
 */
using System;
using UnityEngine;

// ReSharper disable once CheckNamespace
[AttributeUsage(AttributeTargets.Field)]
public class ID4Attribute : PropertyAttribute
{
    public Type BaseType { get; set; }
}
