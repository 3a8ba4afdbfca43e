/*
 * Moves ControlObject along a Catmull-Rom spline through array over one second, starting at
 * StartMove. Awake disables the component, so Update runs only during a move and turns itself off
 * once t passes 1. SplinePointGenerator pads a path with mirrored end points, so Interpolation
 * reaches every original point.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class TerrainInfo : MonoBehaviour
{
    public int SelectedOption;
    public int SelectedLevel;
    public HitEffectTypeEnum HitEffect;
    public MeshFilter Path1Mesh;
    public MeshFilter Path2Mesh;
    public MeshFilter Path3Mesh;
    public MeshFilter Path4Mesh;
    public MeshFilter Path5Mesh;
    public GameObject ControlObject;
    /// <summary>
    /// Progress of the move, in seconds since StartMove; it passes 1 on the last frame.
    /// </summary>
    private float t;

    [NonSerialized]
    public Vector3[] array;

    public void Awake()
    {
        enabled = false;
    }

    public void StartMove()
    {
        t = 0;
        enabled = true;
    }

    public void Update()
    {
        // The position is set before t advances, so the first frame shows t = 0.
        ControlObject.transform.position = Interpolation(array, t);
        t += Time.deltaTime;
        if (t > 1)
            enabled = false;
    }

    /// <summary>
    /// Adds one mirrored knot at each end; path [A, B, C] becomes [2A−B, A, B, C, 2C−B].
    /// </summary>
    public static Vector3[] SplinePointGenerator(Vector3[] path)
    {
        Vector3[] knots;
        int DISTANCE = 2;
        knots = new Vector3[path.Length + DISTANCE];
        Array.Copy(path, 0, knots, 1, path.Length);
        knots[0] = knots[1] + (knots[1] - knots[2]);
        knots[knots.Length - 1] = knots[knots.Length - 2] + (knots[knots.Length - 2] - knots[knots.Length - 3]);
        return knots;
    }

    private static Vector3 result;
    public static Vector3 Interpolation(Vector3[] points, float t)
    {

        // Four control points give one section, so 5 points give 2. For t = 0.75, tt is 1.5,
        // currPt is 1 and u is 0.5. For t = 1, currPt is capped at 1 and u is 1, so the result
        // ends on points[3].
        int numSections = points.Length - 3;
        float tt = t * numSections;
        int currPt = Mathf.Min(Mathf.FloorToInt(tt), numSections - 1);
        float u = tt - currPt;

        Vector3 one = points[currPt];
        Vector3 oneMore = points[currPt + 1];
        Vector3 twoMore = points[currPt + 2];
        Vector3 last = points[currPt + 3];

        // The uniform Catmull-Rom formula gives oneMore at u = 0 and twoMore at u = 1; values of t
        // above 1 push u past 1 and go slightly beyond the end.
        result.x = 0.5f * ((-one.x + 3f * oneMore.x - 3f * twoMore.x + last.x) * (u * u * u) + (2f * one.x - 5f * oneMore.x + 4f * twoMore.x - last.x) * (u * u) + (-one.x + twoMore.x) * u + 2f * oneMore.x);

        result.y = 0.5f * ((-one.y + 3f * oneMore.y - 3f * twoMore.y + last.y) * (u * u * u) + (2f * one.y - 5f * oneMore.y + 4f * twoMore.y - last.y) * (u * u) + (-one.y + twoMore.y) * u + 2f * oneMore.y);

        result.z = 0.5f * ((-one.z + 3f * oneMore.z - 3f * twoMore.z + last.z) * (u * u * u) + (2f * one.z - 5f * oneMore.z + 4f * twoMore.z - last.z) * (u * u) + (-one.z + twoMore.z) * u + 2f * oneMore.z);

        return result;
    }
}
