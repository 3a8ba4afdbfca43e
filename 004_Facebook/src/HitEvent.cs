/*
 * Hit zone on an enemy body part that arrows report to. OnArrowHit records a daily-mission hit for
 * the zone, sticks the arrow to it and forwards the hit to the owning enemy, which bleeds when the
 * hit succeeds. OnArrowEffect records a ground hit and plays the zone's impact effect. EditorSetup
 * finds the owning enemy and picks the physics layer and effect type from the zone type.
 */
using UnityEngine;

public class HitEvent : BaseBehaviour
{
    public HitTypeEnum HitType;

    public HitEffectTypeEnum HitEffectType;

    public BaseEnemy HitInterface;

    public ID4 ConvertHitTypeToID4()
    {
        switch (HitType)
        {
            case HitTypeEnum.Head: return AchievementCategoryType.Hit_Enemy_Head;
            case HitTypeEnum.Chest: return AchievementCategoryType.Hit_Enemy_Chest;
            // Both legs count toward the same leg mission.
            case HitTypeEnum.LegLeft: return AchievementCategoryType.Hit_Enemy_Leg;
            case HitTypeEnum.LegRight: return AchievementCategoryType.Hit_Enemy_Leg;
            case HitTypeEnum.Shield: return AchievementCategoryType.Hit_Enemy_Shield;
            case HitTypeEnum.ChestShield: return AchievementCategoryType.Hit_Enemy_ChestShield;
            case HitTypeEnum.HeadShield: return AchievementCategoryType.Hit_Enemy_HeadShield;
            default: return AchievementCategoryType.None;
        }
    }

    public bool OnArrowHit(Arrow arrow)
    {
        DailyMissionManager.Consume(ConvertHitTypeToID4(), 1);

        // Parenting the arrow to the body part makes it follow the part as the enemy moves.
        arrow.transform.parent = transform;

        if (HitInterface.Hit(HitType, arrow, 0))
        {
            HitInterface.Bleed(cachedTransform.position);
        }

        // Returns true only for a goblin mage's shield zone, after notifying the mage; every other
        // zone returns false.
        if (HitInterface as GoblinMage != null && HitType == HitTypeEnum.Shield)
        {
            ((GoblinMage)HitInterface).OnShieldHit();

            return true;
        }

        return false;
    }

    public void OnArrowEffect(Vector3 position)
    {
        DailyMissionManager.Consume(AchievementCategoryType.Hit_Ground, 1);

        if (HitEffectType != HitEffectTypeEnum.None)
        {
            HitEffect.OnHit(HitEffectType, position);
        }
    }

    public override void EditorSetup()
    {
        base.EditorSetup();

        HitInterface = GetComponentInParent<BaseEnemy>();

        switch (HitType)
        {
            case HitTypeEnum.Head:
            case HitTypeEnum.Chest:
            case HitTypeEnum.LegLeft:
            case HitTypeEnum.LegRight:
                gameObject.layer = 10;
                break;
            case HitTypeEnum.Shield:
            case HitTypeEnum.ChestShield:
            case HitTypeEnum.HeadShield:
                // A goblin mage's shield zones share layer 10 with the body parts, while other
                // enemies' shields go on layer 13.
                if (HitInterface as GoblinMage != null)
                {
                    gameObject.layer = 10;
                }
                else
                {
                    gameObject.layer = 13;
                }
                break;
        }

        if (HitInterface as GoblinMage != null && HitType == HitTypeEnum.Shield)
        {
            HitEffectType = HitEffectTypeEnum.Shield;
        }
    }
}
