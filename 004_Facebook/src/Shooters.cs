/*
 * Ability data with cooldowns counted in ticks, plus an asset that lists shooter HPs, colors and
 * abilities. Use shortens Cooldown by CooldownReduction and stores the end tick. Percentage,
 * IsReady and StartTime are derived from that end tick, and Refill makes the ability ready at
 * once.
 */
using System;
using UnityEngine;

[System.Serializable]
public class AbilityInfo : Item
{
    public int TutorialIndex;

    public long Cooldown;

    [System.NonSerialized]
    public long EndTime;

    public float Duration;

    /// <summary>
    /// Available once its tutorial is completed, or while that tutorial is running.
    /// </summary>
    public bool IsEnabled { get { return TinyData.IsTutorialCompleted(TutorialIndex) || TutorialManager.ActiveTutorialID == TutorialIndex; } }

    [System.NonSerialized]
    long UsedCooldown = 1;

    /// <summary>
    /// UsedCooldown starts at 1, so this never divides by zero. With a 100-tick cooldown used 25
    /// ticks ago, the value is 0.25.
    /// </summary>
    public float Percentage { get { return (DateTime.UtcNow.Ticks - StartTime) / (float)UsedCooldown; } }

    public bool IsReady { get { return DateTime.UtcNow.Ticks > EndTime; } }

    public long StartTime { get { return EndTime - UsedCooldown; } }
    public void Use()
    {
        // A 1000-tick cooldown with a reduction factor of 0.7 lasts 700 ticks.
        UsedCooldown = (long)(Cooldown * PlayBalancer.CooldownReduction);
        EndTime = DateTime.UtcNow.Ticks + UsedCooldown;
    }
    public long RefilledTime { get { return DateTime.UtcNow.Ticks; } }
    public void Refill()
    {
        EndTime = DateTime.UtcNow.Ticks;
    }
    public override void OnPurchaseSuccess()
    {
        base.OnPurchaseSuccess();
        // Only a refill purchase resets the cooldown.
        if (RewardType == CurrencyType.Refill)
            Refill();
    }
}

public class Shooters : ScriptableObjectBase<Shooters>
{
    public int[] HPs;

    public Color[] Colors;

    public AbilityInfo[] TarAbilities;

    public AbilityInfo[] ShooterInfos;
}
