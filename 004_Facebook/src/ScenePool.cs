/*
 * Holds the scene's arrow pool and precaches it under this transform in the editor.
 */
using UnityEngine;

public class ScenePool : BaseSingleton<ScenePool>
{
    public ArrowPoolHolder Arrow;

    public override void EditorSetup()
    {
        base.EditorSetup();

        Arrow.Precache(transform);
    }
}
