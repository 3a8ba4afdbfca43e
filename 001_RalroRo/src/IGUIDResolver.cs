using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Turns asset references (GUID and local identifier) into the assets, for RalroRoBaseRef.Resolver.
/// </summary>
public interface IGUIDResolver
{
    bool IsValidGUID(Object o, EditorFileReference reference);

    void RemoveGUID(EditorFileReference reference);

    Sprite ResolveSpriteGUID(EditorFileReference reference);

    void Save();

    List<RalroRoBaseRef> GetAllObject { get; }
}
