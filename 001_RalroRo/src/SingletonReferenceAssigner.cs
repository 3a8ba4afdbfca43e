/*
 * During its own RalroRoAwake, after the base version runs, calls RalroRoAwake by hand on every
 * behaviour in InactiveSingletons.
 */
using UnityEngine;
public class SingletonReferenceAssigner : BaseBehaviour, IEditorSetup
{
    public BaseBehaviour[] InactiveSingletons;

    public void EditorSetup()
    {
    }

    public override void RalroRoAwake()
    {
        base.RalroRoAwake();
        for (int i = 0; i < InactiveSingletons.Length; i++) {
            InactiveSingletons[i].RalroRoAwake();
        }
    }
}
