using UnityEngine;

/// <summary>
/// Only a marker; it changes nothing unless a property drawer handles it.
/// </summary>
[System.AttributeUsage(System.AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
public class ReadOnlyAttribute : PropertyAttribute
{

}
