using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Fallback resolver: reports every reference invalid, logs an error on each resolve and returns
/// null.
/// </summary>
public class DummyResolver : IGUIDResolver
{
    public bool IsValidGUID(UnityEngine.Object o, EditorFileReference reference)
    {
        return false;
    }

    public void RemoveGUID(EditorFileReference reference)
    {
    }

    public T ResolveGUID<T>(EditorFileReference reference)
        where T : UnityEngine.Object
    {
        Debug.LogError("Assigned GUIDResolver was not found!");
        return null;
    }

    public Sprite ResolveSpriteGUID(EditorFileReference reference)
    {
        Debug.LogError("Assigned GUIDResolver was not found!");
        return null;
    }

    public void Save()
    {
    }

    /// <summary>
    /// Returns null rather than an empty list, so callers must check before iterating.
    /// </summary>
    public List<RalroRoBaseRef> GetAllObject
    {
        get { return null; }
    }
}
