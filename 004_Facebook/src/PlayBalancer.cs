using System;
using UnityEngine;

public static class PlayBalancer
{
    public const int MODIFIERS_MIN = 0;

    public const int MODIFIERS_MAX = 100;

    /// <summary>
    /// Percentage
    /// </summary>
    public const float MODIFIER = 0.01f;

    /// <summary>
    /// Percentage -20%
    /// </summary>
    public const float HighestEnemySpeedModifier = 0.2f;

    /// <summary>
    /// 1 second
    /// </summary>
    public const float HighestAdditionalDelayModifier = 1f;

    /// <summary>
    /// 2 second
    /// </summary>
    public const float HighestThrowableDelayModifier = 2f;

    /// <summary>
    /// Percentage -30%
    /// </summary>
    public const float MaxParticleDamageModifier = 0.30f;

    /// <summary>
    /// Percentage -30%
    /// </summary>
    public const float MaxCooldownReduction = 0.30f;

    private const int LooseModifier = 6;

    /// <summary>
    /// Default is 1, between 0.8f - 1f. To make enemies 20% slower
    /// </summary>
    public static float EnemySpeedModifier { get { return 1f - (TinyData.Instance.BalanceModifier * MODIFIER * HighestEnemySpeedModifier); } }
    /// <summary>
    /// Default is 0, between 0f - 1f. To make stage 1 second longer
    /// </summary>
    public static float AdditionalDelay { get { return TinyData.Instance.BalanceModifier * MODIFIER * HighestAdditionalDelayModifier; } }

    /// <summary>
    /// Default is 0, between 0f - 2f. To make stage 2 second longer, additionally
    /// </summary>
    public static float AdditionalDelayWhenThrowing { get { return TinyData.Instance.BalanceModifier * MODIFIER * HighestThrowableDelayModifier; } }

    /// <summary>
    /// Default is 1, between 0.7f - 1f. To make fire,sleep and electric effect's damage 30% lower
    /// </summary>
    public static float ParticleDamageModifier { get { return 1f - (TinyData.Instance.BalanceModifier * MODIFIER * MaxParticleDamageModifier); } }

    /// <summary>
    /// Default is 1, between 0.7f - 1f. To make superpower cooldown 30% lower
    /// </summary>
    public static float CooldownReduction { get { return 1f - (TinyData.Instance.BalanceModifier * MODIFIER * MaxCooldownReduction); } }

    /// <summary>
    ///each 70% give one more simultaneous enemy
    /// </summary>
    public static int SimultaniousEnemyModifier { get { return (int)(TinyData.Instance.BalanceModifier / 70f); } }

    public static void Evaluate(bool won = false)
    {
        TinyData.Instance.BalanceModifier += won ? -GameControl.StarCount * 2 : LooseModifier;
        TinyData.Instance.BalanceModifier = Mathf.Clamp(TinyData.Instance.BalanceModifier, MODIFIERS_MIN, MODIFIERS_MAX);
    }

    public static string PrintValues()
    {
        string str = "Speed Modifier: " + EnemySpeedModifier + Environment.NewLine;
        str += "Additional Delay: " + AdditionalDelay.ToString("0.##") + Environment.NewLine;
        str += "Throwing Delay: " + AdditionalDelayWhenThrowing.ToString("0.##") + Environment.NewLine;
        str += "Particle Tick%: " + ParticleDamageModifier.ToString("0.##") + Environment.NewLine;
        str += "CD%: " + CooldownReduction.ToString("0.##") + Environment.NewLine;
        str += "SimultaniousEnemyModifier: " + SimultaniousEnemyModifier.ToStringFast() + Environment.NewLine;
        return str;
    }
}
