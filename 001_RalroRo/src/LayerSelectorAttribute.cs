using UnityEngine;
using System;

/// <summary>
/// Marker only; it carries no data and can be placed once per field.
/// </summary>
[AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
public class LayerSelectorAttribute : PropertyAttribute
{

}
