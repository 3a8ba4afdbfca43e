/*
 * Path data for one level: five editor base paths, the five paths that Paths.GetPathList reads, a
 * base point, and float lists for off-screen points and two goblin kinds.
 */
using UnityEngine;



[System.Serializable]
public class LevelPathways
{
    public Vector3[] BaseEditorPath1;
    public Vector3[] BaseEditorPath2;
    public Vector3[] BaseEditorPath3;
    public Vector3[] BaseEditorPath4;
    public Vector3[] BaseEditorPath5;

    public Vector3[] Path1;
    public Vector3[] Path2;
    public Vector3[] Path3;
    public Vector3[] Path4;
    public Vector3[] Path5;

    public Vector3 BasePoint;

    public float[] OffScreenPoints;
    public float[] GoblinMinerPoints;
    public float[] GoblinMagePoints;
}
