/*
 * Wraps a list of floats in a serializable class and gives read-only indexing and a count that
 * pass straight through to it.
 */
using System.Collections.Generic;
using UnityEngine;


[System.Serializable]
public class FloatList
{
    [SerializeField]
    public List<float> List;

    public float this[int i]
    {
        // Throws if List is null or i is outside 0 to Count - 1.
        get { return List[i]; }
    }

    public int Count
    {
        get { return List.Count; }
    }
}
