/*
 * Spawns the pooled particle effect of a hit at a position. Each effect kind is a prefab in
 * Resources named "HitEffect_" + the kind (e.g. "HitEffect_Grass").
 */
using PoolManagement;
using UnityEngine;

public static class HitEffect
{
    private const string ResourcePrefix = "HitEffect_";

    public static void OnHit(HitEffectTypeEnum type, Vector3 position)
    {
        ObjectPool.Spawn(ResourcePrefix + type, position);
    }

    /// <summary>
    /// A projectile stopped by a goblin mage's shield.
    /// </summary>
    public static void InstantiateShield(Vector3 position)
    {
        OnHit(HitEffectTypeEnum.Shield, position);
    }
}
