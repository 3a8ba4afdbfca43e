using UnityEngine;

/// <summary>
/// Turns asset references (GUID and local identifier) into the assets, for RalroRoBaseRef.Resolver.
/// </summary>
public interface IGUIDResolver
{
    Sprite ResolveSpriteGUID(EditorFileReference reference);
}
