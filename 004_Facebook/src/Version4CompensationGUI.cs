/*
 * Grants compensation ID 1: after the base handling it adds 50 to PremiumEvent, marks the ID as
 * collected, saves, and plays a 50-gem reward animation.
 */
using UnityEngine;
using RalroRo.Attributes;

[RalroRoSingleton(LoadFromPrefab = true, PrefabName = "GUI/Version4CompensationGUI")]
public class Version4CompensationGUI: CompensationGUIBase<Version4CompensationGUI>
{
    public const int COMPENSATION_ID = 1;
    public const int Amount = 50;

    public override void OnCompensation()
    {
        base.OnCompensation();

        TinyData.Instance.PremiumEvent += Amount;
        TinyData.Instance.CompensationsCollected.Add(COMPENSATION_ID);
        TinyData.Save(false);

        RalroRoSingleton<MenuStatGUI>.Instance.ShowRewardAnimation(CurrencyType.Gem, Amount, false);
    }
}
