/*
 * Serializable per-type enemy configuration: hit points, damage per body part, shield values and
 * speeds. These entries are collected with shared materials and animation info into a
 * ScriptableObject that other code reads through Enemies.Instance.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class EnemyInfo
{
    public string Name;
    public GameObject Object;
    public int OverridePath = -1;
    public bool RestrictPaths;
    public bool RestrictSpawn;
    public bool RestrictUniqueSpawn;

    public bool Unique;
    public bool Throwing;
    public int MaxNumberOnScreen = -1;
    public LevelReward Reward;
    public ID4 KillType;
    public Color Color;
    public int HP;
    public EnemyTypeEnum EnemyType;

    public int HeadDMG;
    public int ChestDMG;
    public int LegDMG;

    public int HeadShieldHP;
    public int HeadShieldDMG;

    public int ChestShieldHP;
    public int ChestShieldDMG;

    public int ShieldHP;
    public int ShieldDMG;

    public float StunDuration;
    public float FlySpeed;
    public float RunSpeed;
    public float InjuredSpeed;
    public float WalkSpeed;
    public float ElectricSpeed;

    public float TimeLow;
    public float TimeHigh;

    public float GetTimeSpentOnScreen()
    {
        // Shielded enemies walk and the others run. With RunSpeed 20 and no shield this gives 1 /
        // (20 * 0.01) = 5.
        return (1f / ((ShieldHP > 0 ? WalkSpeed : RunSpeed) * 0.01f));
    }

    /// <summary>
    /// Makes the same shield-based choice as GetTimeSpentOnScreen but returns the raw speed.
    /// </summary>
    public float GetSpeed { get { return ShieldHP > 0 ? WalkSpeed : RunSpeed; } }
}
[Serializable]
public class Enemies : ScriptableObjectBase<Enemies>
{
    public const int AnimationSampleCount = 100;
    public Material FrozenMaterial;
    /// <summary>
    /// Explosion applies this material to the ragdoll of a frozen enemy.
    /// </summary>
    public Material FrozenExplosionMaterial;
    public Material FrozenPhalanxMaterial;
    public Material GoblinMaterial;
    public Material PhalanxMaterial;

    public Texture BlackTexture;

    public List<EnemyInfo> EnemyInfos;

    public List<AnimationStateInfo> AnimationInfos;
}
