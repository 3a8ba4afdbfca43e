/*
 * Skill item group exposing a static Instance, set in OnAwake; a later group overwrites it.
 */
using UnityEngine;

public class SkillGroup : HorizontalPrefabGroupBase<SkillUI>
{
    private static SkillGroup instance;
    public static SkillGroup Instance { get { return instance; } }

    public override void OnAwake()
    {
        base.OnAwake();
        instance = this;
    }
}
