/*
 * Marker attribute for fields and properties, derived from Unity's PropertyAttribute, carrying no
 * data.
 */
using System;
using UnityEngine;

namespace ProtoBuf
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class ProtoSupportNull : PropertyAttribute
    {
    }
}
