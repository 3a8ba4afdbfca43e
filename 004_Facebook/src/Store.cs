/*
 * Handles purchases paid in gems, gold, rewarded ads and real money, plus arrow refills during
 * play. The TryPurchase methods check funds first, then route to a private Purchase. That Purchase
 * deducts gems or gold at once, or waits for the ad or store callback for Advert and RealMoney.
 * OnPurchaseComplete applies the item, runs the success callback and saves. Refill prices convert
 * the gold price of each missing arrow into gems at ten percent.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

public static class Store
{
    /// <summary>
    /// Gem cost per unit of gold price when refilling arrows.
    /// </summary>
    public const float ConversionFromGoldToGem = 0.1F;

    public static UnityEngine.Sprite GetImage(CurrencyType type)
    {
        switch (type)
        {
            case CurrencyType.Gold: return ScriptableObjectBase<Images>.Instance.UIGold;
            case CurrencyType.Gem: return ScriptableObjectBase<Images>.Instance.UIGem;
            case CurrencyType.NonTowerCDRefill: return IngameGUI.Instance.SpecialAbility.Image.sprite;
            case CurrencyType.TowerCDRefill: return IngameGUI.Instance.TarAbility.Image.sprite;
            case CurrencyType.XP: return ScriptableObjectBase<Images>.Instance.UIXP;
            case CurrencyType.IngameArrowRefill: return SpritePackerManagement.SpritePackerManagerGenerated.atlas_common_sprite_smith_arrows;
            case CurrencyType.SpeedUp: return SpritePackerManagement.SpritePackerManagerGenerated.atlas_common_sprite_smith_message_normal_small;
            case CurrencyType.Storage: return SpritePackerManagement.SpritePackerManagerGenerated.atlas_common_sprite_smith_message_normal_small;
            case CurrencyType.RandomArrow: return SpritePackerManagement.SpritePackerManagerGenerated.atlas_common_sprite_smith_arrows;
            case CurrencyType.HPRefill: return SpritePackerManagement.SpritePackerManagerGenerated.atlas_common_sprite_healing_potion;
        }
        // Currency types without a case return null.
        return null;
    }
    public static bool CanRefill
    {
        get
        {
            bool result = false;
            // True when the normal arrow in slot 0, or any selected special arrow, is below its
            // maximum for the current bow.
            result |= TinyData.Instance.Arrows[0].MaxQuantityByCurrentBowSubtractQuantity > 0;

            // When both special slots hold the same arrow, it is checked only once, against its
            // IfSame limit.
            if (TinyData.SameSpecialArrow)
            {
                result |= TinyData.Instance.Arrows[TinyData.Instance.SelectedArrows[1]].MaxQuantityByCurrentBowIfSame > TinyData.Instance.Arrows[TinyData.Instance.SelectedArrows[1]].Quantity;
            }
            else
            {
                for (int i = 0; i < 2; i++)
                {
                    // Slots set to -1 are skipped.
                    if (TinyData.Instance.SelectedArrows[i] != -1)
                    {
                        result |= TinyData.Instance.Arrows[TinyData.Instance.SelectedArrows[i]].MaxQuantityByCurrentBowSubtractQuantity > 0;
                    }
                }
            }

            return result;
        }
    }

    public static int RefillPrice
    {
        get
        {
            float gold = 0;
            // Each arrow adds price × 0.1 × missing count; for example, a price of 20 with 7
            // missing adds 14. The total is rounded up to whole gems.
            gold += TinyData.Instance.Arrows[0].Price * ConversionFromGoldToGem * TinyData.Instance.Arrows[0].MaxQuantityByCurrentBowSubtractQuantity;
            if (TinyData.SameSpecialArrow)
            {
                gold += (TinyData.Instance.Arrows[TinyData.Instance.SelectedArrows[1]].Price * ConversionFromGoldToGem * TinyData.Instance.Arrows[TinyData.Instance.SelectedArrows[1]].MaxQuantityByCurrentBowSubtractQuantityIfSame);
            }
            else
            {
                for (int i = 0; i < 2; i++)
                {
                    if (TinyData.Instance.SelectedArrows[i] != -1)
                    {
                        gold += TinyData.Instance.Arrows[TinyData.Instance.SelectedArrows[i]].Price * ConversionFromGoldToGem * TinyData.Instance.Arrows[TinyData.Instance.SelectedArrows[i]].MaxQuantityByCurrentBowSubtractQuantity;
                    }
                }
            }

            return Mathf.CeilToInt(gold);
        }
    }

    public static bool HasEnoughCurrencyForMissionReset
    {
        get
        {
            return TinyData.Instance.Premium >= ProtoLoader<TinySettings>.Instance.DailyRewardResetGem;
        }
    }
    /// <summary>
    /// Without enough gems, the gem shop opens and false is returned; otherwise the reset is paid
    /// in gems and a new daily mission is created.
    /// </summary>
    public static bool TryPurchaseMissionReset()
    {

        if (!HasEnoughCurrencyForMissionReset)
        {
            ShopGUI.ShowGem();
            return false;
        }

        // A null item skips item analytics and OnPurchaseSuccess, so only the gem deduction, the
        // notice, the callback and the save take place.
        Purchase(null, CurrencyType.Gem, ProtoLoader<TinySettings>.Instance.DailyRewardResetGem, () => { DailyMissionManager.CreateNewDailyMission(); });
        return true;
    }

    public static bool TryPurchaseArrowRefill()
    {
        if (!HasEnoughCurrencyForRefill)
        {
            ShopGUI.ShowGem();
            return false;
        }

        // RefillPrice is evaluated here as the argument, before RefillArrows adds the missing
        // arrows, so the charge covers every missing arrow.
        Purchase(null, CurrencyType.Gem, RefillPrice, RefillArrows);
        return true;
    }

    public static void RefillArrows()
    {
        var stat = new RefillStat();
        // The price is captured before the quantities rise; afterwards the missing counts, and
        // with them the price, would be lower.
        stat.Price = RefillPrice;

        int q = TinyData.Instance.Arrows[0].MaxQuantityByCurrentBowSubtractQuantity;
        stat.ArrowRefills.Add(new ArrowItemStat()
        {
            ArrowType = TinyData.Instance.Arrows[0].InternalType,
            ArrowQuantity = q
        });
        // Each arrow gains its missing count, and that amount is logged in the stat.
        TinyData.Instance.Arrows[0].Quantity += q;

        if (TinyData.SameSpecialArrow)
        {
            q = TinyData.Instance.Arrows[TinyData.Instance.SelectedArrows[0]].MaxQuantityByCurrentBowSubtractQuantityIfSame;

            stat.ArrowRefills.Add(new ArrowItemStat()
            {
                ArrowType = TinyData.Instance.Arrows[TinyData.Instance.SelectedArrows[0]].InternalType,
                ArrowQuantity = q
            });
            TinyData.Instance.Arrows[TinyData.Instance.SelectedArrows[0]].Quantity += q;
        }
        else
        {
            for (int i = 0; i < 2; i++)
            {
                if (TinyData.Instance.SelectedArrows[i] != -1)
                {
                    q = TinyData.Instance.Arrows[TinyData.Instance.SelectedArrows[i]].MaxQuantityByCurrentBowSubtractQuantity;
                    stat.ArrowRefills.Add(new ArrowItemStat()
                    {
                        ArrowType = TinyData.Instance.Arrows[TinyData.Instance.SelectedArrows[i]].InternalType,
                        ArrowQuantity = q
                    });
                    TinyData.Instance.Arrows[TinyData.Instance.SelectedArrows[i]].Quantity += q;
                }
            }
        }
        // The stat is attached only when a current game stat exists; the save runs in either case.
        if (GameControl.CurrentStat != null)
            GameControl.CurrentStat.Refill = stat;
        TinyData.Save();
    }

    public static bool HasEnoughCurrencyForRefill
    {
        get
        {
            return TinyData.Instance.Premium >= RefillPrice;
        }
    }

    /// <summary>
    /// onFail and onSuccess are invoked directly here, so callers pass both.
    /// </summary>
    public static void TryPurchase(GameArrow arrow, Action onSuccess, Action onFail)
    {
        if (!HasEnoughCurrency(arrow))
        {
            ShopGUI.ShowGem();
            onFail.Invoke();
            return;
        }

        Purchase(arrow, onSuccess);
    }

    public static bool HasEnoughCurrency(GameArrow arrow)
    {
        return TinyData.Instance.Premium >= arrow.PriceForMaxQuantity;
    }

    private static void Purchase(GameArrow arrow, Action onFinish)
    {
        // Requires GameControl.CurrentStat to be set. The refill is logged, the arrow is filled to
        // its maximum for the bow, and then the gems are deducted and onFinish runs.
        GameControl.CurrentStat.InGameArrowRefills.Add(new ArrowItemStat()
        {
            ArrowType = arrow.InternalType,
            ArrowQuantity = arrow.MaxQuantityByCurrentBow
        });
        arrow.CurrentQuantity = arrow.MaxQuantityByCurrentBow;

        TinyData.Instance.PremiumEvent -= arrow.PriceForMaxQuantity;
        onFinish.Invoke();
    }

    /// <summary>
    /// On a shortfall, HasEnoughCurrency has already shown a failure notice; here the price panel
    /// opens and onFail runs if one was given.
    /// </summary>
    public static void TryPurchase(Item currentItem, Action onSuccess = null, Action onFail = null)
    {
        if (!HasEnoughCurrency(currentItem))
        {
            currentItem.OpenPricePanel();
            if (onFail != null)
                onFail.Invoke();
            return;
        }

        Purchase(currentItem, onSuccess, onFail);
    }

    public static bool HasEnoughCurrency(Item item)
    {
        switch (item.PriceType)
        {
            case CurrencyType.Gem:
                bool has = TinyData.Instance.Premium >= item.PriceInt;
                if (!has)
                {
                    NotificationGUI.DisplayText(LanguageManager.Get("purchase_failed_gem"), false);
                }
                return has;
            case CurrencyType.Gold:
                has = TinyData.Instance.Gold >= item.PriceInt;
                if (!has)
                {
                    NotificationGUI.DisplayText(LanguageManager.Get("purchase_failed_gold"), false);
                }
                return has;
            // Every other price type passes here; Advert and RealMoney are settled later by the ad
            // or store callback.
            default:
                return true;
        }

    }

    private static void Purchase(Item item, Action onSuccess = null, Action onFail = null)
    {
        // The inner Purchase is told not to save, and the single save happens here; for Advert and
        // RealMoney this save runs before the purchase completes.
        Purchase(item, item.PriceType, item.PriceInt, onSuccess, onFail, false);
        TinyData.Save();
    }

    private static void Purchase(Item item, CurrencyType type, int PriceInt, Action onSuccess = null, Action onFail = null, bool needSave = true)
    {
        switch (type)
        {
            case CurrencyType.Gem:
                // Gem and Gold purchases complete at once: the purchase is tracked, the price
                // deducted, a notice shown and then the item applied.
                if (item != null) TinyAnalytics.TrackInAppPurchase(item.ID);
                TinyData.Instance.PremiumEvent -= PriceInt;
                NotificationGUI.DisplayText(LanguageManager.Get("purchase_success_gem"), true);
                OnPurchaseComplete(item, onSuccess, needSave);
                break;
            case CurrencyType.Gold:
                if (item != null) TinyAnalytics.TrackInAppPurchase(item.ID);
                TinyData.Instance.GoldEvent -= PriceInt;
                NotificationGUI.DisplayText(LanguageManager.Get("purchase_success_gold"), true);
                OnPurchaseComplete(item, onSuccess, needSave);
                break;
            case CurrencyType.Advert:
                if (item != null) TinyAnalytics.TrackInAppPurchase(item.ID);
                // The item is granted only if the rewarded ad reports success.
                TinyAds.ShowRewardedAds(success =>
                {
                    if (success)
                    {
                        OnPurchaseComplete(item, onSuccess, needSave);
                        NotificationGUI.DisplayText(LanguageManager.Get("purchase_success_advert"), true);
                    }
                });
                break;
            case CurrencyType.RealMoney:
                if (item != null)
                {
                    // A real-money purchase turns ads off and saves through the default of
                    // OnPurchaseComplete; if the store reports failure, onFail runs and a failure
                    // notice appears. A null item does nothing.
                    IAPStoreProxy.Purchase(item.ID, p =>
                    {
                        TinyData.Instance.AdDisabled = true;
                        OnPurchaseComplete(item, onSuccess);
                        TinyAnalytics.TrackInAppPurchase(item.ID);
                        NotificationGUI.DisplayText(LanguageManager.Get("purchase_success_realmoney"), true);
                    }, () =>
                    {
                        if (onFail != null)
                            onFail.Invoke();
                        NotificationGUI.DisplayText(LanguageManager.Get("purchase_failed_realmoney"), false);
                    });
                }

                break;
        }
    }

    public static void OnPurchaseComplete(Item item, Action onSuccess = null, bool needSave = true)
    {
        // The order is item effect, then analytics, then the caller's callback, then the optional
        // save.
        if (item != null)
        {
            item.OnPurchaseSuccess();
            TinyAnalytics.TrackPurchase(item);
        }

        if (onSuccess != null)
            onSuccess.Invoke();

        if (needSave)
        {
            TinyData.Save();
        }
    }
}
