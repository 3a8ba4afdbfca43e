/*
 * Vector3 helpers: lerps that write into an existing vector, in-place setters (SetLocal), and
 * setters/adders that return a changed copy.
 */
using UnityEngine;

// ReSharper disable once CheckNamespace
public static class Vector3Extension
{
    /// <summary>
    /// t is clamped to 0..1 in every Lerp here.
    /// </summary>
    public static Vector3 Lerp(this Vector3 a, Vector3 b, float t)
    {
        return Vector3.Lerp(a, b, t);
    }

    public static void Lerp(ref Vector3 result, Vector3 a, Vector3 b, float t)
    {
        t = Mathf.Clamp01(t);
        result.x = a.x + (b.x - a.x) * t;
        result.y = a.y + (b.y - a.y) * t;
        result.z = a.z + (b.z - a.z) * t;
    }

    /// <summary>
    /// Moves current the fraction t of the way towards target.
    /// </summary>
    public static void Lerp(ref Vector3 current, ref Vector3 target, float t)
    {
        t = Mathf.Clamp01(t);
        current.x += (target.x - current.x) * t;
        current.y += (target.y - current.y) * t;
        current.z += (target.z - current.z) * t;
    }

    /// <summary>
    /// Sets x and y; z is kept.
    /// </summary>
    public static void SetLocal(this ref Vector3 v, float x, float y)
    {
        v.x = x;
        v.y = y;
    }

    /// <summary>
    /// Sets x and y from a Vector2; z is kept.
    /// </summary>
    public static void SetLocal(this ref Vector3 v, Vector2 xy)
    {
        v.x = xy.x;
        v.y = xy.y;
    }

    /// <summary>
    /// A random vector with each component between 0 and the same component of v.
    /// </summary>
    public static Vector3 Random(this Vector3 v)
    {
        return new Vector3(UnityEngine.Random.Range(0f, v.x), UnityEngine.Random.Range(0f, v.y), UnityEngine.Random.Range(0f, v.z));
    }

    public static Vector3 SetX(this Vector3 v, float x)
    {
        v.x = x;
        return v;
    }

    public static Vector3 SetY(this Vector3 v, float y)
    {
        v.y = y;
        return v;
    }

    public static Vector3 SetZ(this Vector3 v, float z)
    {
        v.z = z;
        return v;
    }

    public static Vector3 AddX(this Vector3 v, float x)
    {
        v.x += x;
        return v;
    }

    public static Vector3 AddY(this Vector3 v, float y)
    {
        v.y += y;
        return v;
    }

    public static Vector3 AddZ(this Vector3 v, float z)
    {
        v.z += z;
        return v;
    }

    public static Vector3 SubY(this Vector3 v, float y)
    {
        v.y -= y;
        return v;
    }

    /// <summary>
    /// Component by component product.
    /// </summary>
    public static Vector3 Mul(this Vector3 v, Vector3 scale)
    {
        return Vector3.Scale(v, scale);
    }

    public static Vector3 MulY(this Vector3 v, float y)
    {
        v.y *= y;
        return v;
    }

    public static Vector3 Abs(this Vector3 v)
    {
        return new Vector3(Mathf.Abs(v.x), Mathf.Abs(v.y), Mathf.Abs(v.z));
    }
}
