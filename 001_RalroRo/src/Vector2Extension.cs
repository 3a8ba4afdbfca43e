/*
 * Vector2 helpers: fixed directions, a lerp, and setters that return a changed copy.
 */
using UnityEngine;

// ReSharper disable once CheckNamespace
public static class Vector2Extension
{
    public static readonly Vector2 left = new Vector2(-1f, 0f);
    public static readonly Vector2 down = new Vector2(0f, -1f);

    /// <summary>
    /// t is clamped to 0..1.
    /// </summary>
    public static Vector2 Lerp(Vector2 a, Vector2 b, float t)
    {
        return Vector2.Lerp(a, b, t);
    }

    public static Vector2 SetX(this Vector2 v, float x)
    {
        v.x = x;
        return v;
    }

    public static Vector2 SetY(this Vector2 v, float y)
    {
        v.y = y;
        return v;
    }

    /// <summary>
    /// The vector as a Vector3 with the given z.
    /// </summary>
    public static Vector3 SetZ(this Vector2 v, float z)
    {
        return new Vector3(v.x, v.y, z);
    }

    public static Vector3 ToVector3(this Vector2 v)
    {
        return new Vector3(v.x, v.y, 0f);
    }
}
