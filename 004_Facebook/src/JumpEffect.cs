/*
 * Trigger marker for the start or end of a jump, not a timed field. ID is always -1, and the stop
 * and force calls do nothing.
 */
using UnityEngine;


public class JumpEffect : MonoBehaviour, IEffect
{
    public int ID { get { return -1; } }

    public BaseEnemy.StatusEffect EffectType { get { return BaseEnemy.StatusEffect.Jumping; } }

    public bool IsStart;

    public void StartEffect(BaseEnemy enemy)
    {
        if (IsStart)
        {
            // Burning enemies get the opposite call: a start marker ends their jump and an end
            // marker starts one.
            if (enemy.Status != BaseEnemy.StatusEffect.Fire)
                enemy.OnJumpStart();
            else
                enemy.OnJumpEnd();
        }
        else
        {
            if (enemy.Status != BaseEnemy.StatusEffect.Fire)
                enemy.OnJumpEnd();
            else
                enemy.OnJumpStart();
        }
    }

    public void StopEffect(BaseEnemy enemy)
    {

    }

    public void ForceEnableEffect(BaseEnemy enemy)
    {

    }
}
