/*
 * Tells which ground effect an arrow makes where it lands: each path's ground has its own kind
 * (PathEffects, indexed like GameControl's paths); a path without an entry uses DefaultEffect.
 */
using UnityEngine;

public class HitManager : MonoBehaviour
{
    public HitEffectTypeEnum DefaultEffect = HitEffectTypeEnum.Grass;

    public HitEffectTypeEnum[] PathEffects;

    public HitEffectTypeEnum EffectFromPoint(Vector3 point, int pathIndex)
    {
        if (PathEffects != null && pathIndex >= 0 && pathIndex < PathEffects.Length)
        {
            return PathEffects[pathIndex];
        }
        return DefaultEffect;
    }
}
