using UnityEngine;

/// <summary>
/// Marked obsolete; enumName is optional and stays null with the empty constructor.
/// </summary>
[System.Obsolete("?")]
public class EnumFlagAttribute : PropertyAttribute
{
    public string enumName;
    public EnumFlagAttribute() { }
    public EnumFlagAttribute(string name)
    {
        enumName = name;
    }
}
