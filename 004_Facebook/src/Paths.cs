/*
 * Shared asset that holds the pathways of each level; GetPathList returns Path1 to Path5 of one
 * level as an array of five entries.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class Paths : ScriptableObjectBase< Paths >
{
    public List< LevelPathways > LevelPathwayses = new List< LevelPathways >();


    public static Vector3[][] GetPathList( int index )
    {
        // The entries are the stored arrays themselves, not copies, so any change made through the
        // result also changes the asset.
        Vector3[][] list = new Vector3[ 5 ][];
        list[ 0 ] = ScriptableObjectBase< Paths >.Instance.LevelPathwayses[ index ].Path1;
        list[ 1 ] = ScriptableObjectBase< Paths >.Instance.LevelPathwayses[ index ].Path2;
        list[ 2 ] = ScriptableObjectBase< Paths >.Instance.LevelPathwayses[ index ].Path3;
        list[ 3 ] = ScriptableObjectBase< Paths >.Instance.LevelPathwayses[ index ].Path4;
        list[ 4 ] = ScriptableObjectBase< Paths >.Instance.LevelPathwayses[ index ].Path5;

        return list;
    }
}
