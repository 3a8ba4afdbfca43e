/*
 * Projectile motion in the plane of a shot, without drag: x along the shot's direction, y up;
 * angles in radians from the +x axis. Where a gravity argument is left out, g is the magnitude of
 * Physics.gravity.y. Also the overlap tests between an arrow's box and an enemy's hit sphere.
 */
using System;
using UnityEngine;

public static class PhysicsExtension
{
    public struct AngleResult
    {
        public float AngleHigherRadian;
        public float AngleLowerRadian;
    }

    private static float DefaultGravity
    {
        get { return -Physics.gravity.y; }
    }

    #region Trajectory

    /// <summary>
    /// Time until a shot from height y lands on y = 0 (g > 0, pulling down).
    /// </summary>
    public static float TimeOfFlight(this float speed, float y, float angle, float g)
    {
        float vy = speed * Mathf.Sin(angle);
        return (vy + (float)Math.Sqrt(Math.Max(0f, vy * vy + 2f * g * y))) / g;
    }

    /// <summary>
    /// Time until a shot reaches, on its way down, the height y relative to its start.
    /// </summary>
    public static float TimeOfFlight(Vector3 velocity, float y, float angle)
    {
        return velocity.magnitude.TimeOfFlight(-y, angle, DefaultGravity);
    }

    /// <summary>
    /// Horizontal distance a shot from height y covers until it lands on y = 0.
    /// </summary>
    public static float DistanceTraveled(Vector3 force, float y, float angle)
    {
        float speed = force.magnitude;
        return speed * Mathf.Cos(angle) * speed.TimeOfFlight(y, angle, DefaultGravity);
    }

    /// <summary>
    /// Height of a shot from height y after the horizontal distance x (g > 0, pulling down).
    /// </summary>
    public static float HeightAtX(float speed, float y, float x, float angle, float g)
    {
        float cos = Mathf.Cos(angle);
        return y + x * Mathf.Tan(angle) - g * x * x / (2f * speed * speed * cos * cos);
    }

    public static float HeightAtX(Vector3 force, float y, float x, float angle)
    {
        return HeightAtX(force.magnitude, y, x, angle, DefaultGravity);
    }

    /// <summary>
    /// Position after time t of a shot from start; g is the signed vertical acceleration
    /// (Physics.gravity.y, negative).
    /// </summary>
    public static void PositionAtTimeDelta3DNonAlloc(this float speed, Vector3 start, float angle, float t, float g, ref Vector3 result)
    {
        result.x = start.x + speed * Mathf.Cos(angle) * t;
        result.y = start.y + speed * Mathf.Sin(angle) * t + 0.5f * g * t * t;
        result.z = start.z;
    }

    public static Vector2 PositionAtTimeDelta(Vector3 velocity, Vector2 start, float angle, float t)
    {
        float speed = velocity.magnitude;
        return new Vector2(
            start.x + speed * Mathf.Cos(angle) * t,
            start.y + speed * Mathf.Sin(angle) * t - 0.5f * DefaultGravity * t * t);
    }

    /// <summary>
    /// Velocity of a shot once it has covered the horizontal distance x (g > 0, pulling down).
    /// </summary>
    public static void DirectionAtXNonAlloc(this float speed, float x, float angle, float g, ref Vector2 result)
    {
        float vx = speed * Mathf.Cos(angle);
        result.x = vx;
        result.y = speed * Mathf.Sin(angle) - g * x / vx;
    }

    /// <summary>
    /// The two launch angles at which a shot with the velocity's speed passes through (x, y)
    /// relative to its start; out of reach, both become the angle that carries farthest towards it.
    /// </summary>
    public static AngleResult AngleToHitCoordinate(Vector3 velocity, float x, float y)
    {
        float g = DefaultGravity;
        float v2 = velocity.sqrMagnitude;
        float discriminant = v2 * v2 - g * (g * x * x + 2f * y * v2);
        float root = (float)Math.Sqrt(Math.Max(0f, discriminant));
        AngleResult result;
        result.AngleHigherRadian = discriminant < 0f ? Mathf.PI / 4f + Mathf.Atan2(y, x) / 2f : Mathf.Atan2(v2 + root, g * x);
        result.AngleLowerRadian = discriminant < 0f ? result.AngleHigherRadian : Mathf.Atan2(v2 - root, g * x);
        return result;
    }

    #endregion

    #region Intersections

    /// <summary>
    /// Whether a sphere touches the axis-aligned box spanned by the corners min and max.
    /// </summary>
    public static bool AABBCircleIntersection(Vector3 min, Vector3 max, Vector3 center, float radius)
    {
        float dx = center.x - Mathf.Clamp(center.x, Mathf.Min(min.x, max.x), Mathf.Max(min.x, max.x));
        float dy = center.y - Mathf.Clamp(center.y, Mathf.Min(min.y, max.y), Mathf.Max(min.y, max.y));
        float dz = center.z - Mathf.Clamp(center.z, Mathf.Min(min.z, max.z), Mathf.Max(min.z, max.z));
        return dx * dx + dy * dy + dz * dz <= radius * radius;
    }

    /// <summary>
    /// Whether a sphere touches the rotated rectangle with the given center and corners
    /// (rectCenter -/+ the two half diagonals: min/max on one diagonal, min2/max2 on the other).
    /// </summary>
    public static bool RectCircleIntersection(Vector3 rectCenter, Vector3 min, Vector3 min2, Vector3 max, Vector3 max2, Vector3 center, float radius)
    {
        // Edges from the corner min2: to max along one side, to min along the other.
        Vector3 closest = min2;
        Vector3 offset = center - min2;
        Vector3 side1 = max - min2;
        Vector3 side2 = min - min2;
        float length1 = Vector3.Dot(side1, side1);
        float length2 = Vector3.Dot(side2, side2);
        if (length1 > 0f)
        {
            closest += side1 * Mathf.Clamp01(Vector3.Dot(offset, side1) / length1);
        }
        if (length2 > 0f)
        {
            closest += side2 * Mathf.Clamp01(Vector3.Dot(offset, side2) / length2);
        }
        return (center - closest).sqrMagnitude <= radius * radius;
    }

    #endregion
}
