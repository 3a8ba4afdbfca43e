using UnityEngine;

public static class EnumExtension
{
    /// <summary>
    /// Picks uniformly among the declared values; the int Range upper bound is exclusive, so every
    /// index is reachable. T must be an enum type.
    /// </summary>
    public static T RandomEnum<T>()
    {
        var values = System.Enum.GetValues(typeof(T));
        return (T)values.GetValue(Random.Range(0, values.Length));
    }
}
