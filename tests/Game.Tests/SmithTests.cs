using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SmithTests
{
    const int ArrowType = 1;

    static object CallInternal(Type type, object target, string name, params object[] args)
    {
        return type.GetMethod(name, BindingFlags.Static | BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
    }

    static int MaxQuantityThatCanBeProduced(int type)
    {
        return (int)CallInternal(typeof(Smith), null, "MaxQuantityThatCanBeProduced", type);
    }

    [Fact]
    public void AddToQueueChargesGoldAndQueuesJobsThatEndOneAfterAnother()
    {
        ShopTests.BootWithData();
        var info = Arrows.GetCachedInfo(ArrowType);
        long duration = info.ProductionDuration * 10000000L;
        int gold = TinyData.Instance.Gold;
        long before = DateTime.UtcNow.Ticks;

        Smith.AddToQueue(ArrowType, 2);

        GameHost.ForgetSaves();
        var jobs = TinyData.Instance.SmithJobs;
        Assert.Equal(2, jobs.Count);
        Assert.Equal(gold - 2 * info.PriceInt, TinyData.Instance.Gold);
        Assert.InRange(jobs[0].EndTick, before + duration, DateTime.UtcNow.Ticks + duration);
        Assert.Equal(jobs[0].EndTick + duration, jobs[1].EndTick);
    }

    [Fact]
    public void ProductionTakesOneArrowTypeAtATimeUpToTheStoreLimitThatUpgradesRaise()
    {
        ShopTests.BootWithData();
        TinyData.Instance.Gold = 100000;
        int limit = Smith.MaxQuantityBasedOnLevel;
        Assert.Equal(Math.Min(limit, Arrows.GetCachedInfo(ArrowType).ProductionQuantity), MaxQuantityThatCanBeProduced(ArrowType));

        Smith.AddToQueue(ArrowType, 1);
        Assert.Equal(Smith.ERROR_STORE_TOO_MANY_PRODUCT, MaxQuantityThatCanBeProduced(ArrowType + 1));
        Smith.AddToQueue(ArrowType, limit - 1);
        Assert.Equal(Smith.ERROR_STORE_LIMIT_REACHED, MaxQuantityThatCanBeProduced(ArrowType));

        TinyData.Instance.SmithLevel++;
        Assert.Equal(limit + Smith.StoreUpgradeItem.RewardInt, Smith.MaxQuantityBasedOnLevel);
        Assert.True(MaxQuantityThatCanBeProduced(ArrowType) > 0);
    }

    [Fact]
    public void ClaimArrowsTakesOnlyTheJobsFinishedByTheClock()
    {
        ShopTests.BootWithData();
        int stock = TinyData.Instance.Arrows.Find(p => p.InternalType == ArrowType).Quantity;
        Smith.AddToQueue(ArrowType, 2);
        TinyData.Instance.SmithJobs[0].EndTick = DateTime.UtcNow.Ticks - 1;

        Smith.ClaimArrows();

        GameHost.ForgetSaves();
        Assert.Single(TinyData.Instance.SmithJobs);
        Assert.Equal(stock + 1, TinyData.Instance.Arrows.Find(p => p.InternalType == ArrowType).Quantity);
    }

    [Fact]
    public void SpeedUpCostsAGemPerMinuteLeftAndFinishesEveryJob()
    {
        ShopTests.BootWithData();
        TinyData.Instance.Premium = 100;
        int stock = TinyData.Instance.Arrows.Find(p => p.InternalType == ArrowType).Quantity;
        Smith.AddToQueue(ArrowType, 2);
        int price = (int)Math.Ceiling(2 * Arrows.GetCachedInfo(ArrowType).ProductionDuration / 60.0);
        Assert.Equal(price, Smith.SpeedUpGemCost);

        Smith.ClaimArrows(true);

        Assert.Empty(TinyData.Instance.SmithJobs);
        Assert.Equal(100 - price, TinyData.Instance.Premium);
        Assert.Equal(stock + 2, TinyData.Instance.Arrows.Find(p => p.InternalType == ArrowType).Quantity);
        Assert.Equal(price, TinyData.Instance.SpeedUpStats[TinyData.Instance.SpeedUpStats.Count - 1].Price);
        Assert.Equal(0, Smith.SpeedUpGemCost);
    }

    [Fact]
    public void RemoveFromQueueRefundsTheGoldOfEachRemovedJob()
    {
        ShopTests.BootWithData();
        int gold = TinyData.Instance.Gold;
        Smith.AddToQueue(ArrowType, 2);

        CallInternal(typeof(Smith), null, "RemoveFromQueue", ArrowType);

        Assert.Empty(TinyData.Instance.SmithJobs);
        Assert.Equal(gold, TinyData.Instance.Gold);
    }

    [Fact]
    public void AnEquippedSlotHoldsTheChosenArrowUntilThatArrowRunsOut()
    {
        ShopTests.BootWithData();
        TinyData.Instance.Arrows[2].Quantity = 3;
        EquipmentGUI.SelectedSlot = 1;

        EquipmentGUI.Instance.SelectItem(2);
        GameHost.ForgetSaves();
        Assert.Equal(new[] { -1, 2 }, TinyData.Instance.SelectedArrows);

        TinyData.Instance.Arrows[2].Quantity = 0;
        TinyData.RemoveInvalidEquippedItems();
        Assert.Equal(new[] { -1, -1 }, TinyData.Instance.SelectedArrows);
    }

    [Fact]
    public void ChestRewardsGrantGoldGemsAndExperience()
    {
        ShopTests.BootWithData();
        int gold = TinyData.Instance.Gold, gems = TinyData.Instance.Premium, xp = TinyData.Instance.XP;

        Store.OnPurchaseComplete(new RewardItem { RewardType = CurrencyType.Gold, Reward = 20 });
        Store.OnPurchaseComplete(new RewardItem { RewardType = CurrencyType.Gem, Reward = 3 });
        Store.OnPurchaseComplete(new RewardItem { RewardType = CurrencyType.XP, Reward = 40 });

        GameHost.ForgetSaves();
        Assert.Equal(gold + 20, TinyData.Instance.Gold);
        Assert.Equal(gems + 3, TinyData.Instance.Premium);
        Assert.Equal(xp + 40, TinyData.Instance.XP);
    }

    [Fact]
    public void ANewSaveHasAChestPriorityPerRewardThatRisesWhenClaimedAndFallsWhenDeclinedButNotBelowOne()
    {
        ShopTests.BootWithData();
        var data = TinyData.Instance;
        Assert.Equal(TinySettings.Instance.RewardItems.Count, data.ChestPriorty.Count);
        data.ChestPriorty[0] = 10;
        data.ChestPriorty[1] = 1;

        CallInternal(typeof(TinyData), data, "NotifyChestCollect", 0, true);
        CallInternal(typeof(TinyData), data, "NotifyChestCollect", 1, false);

        Assert.Equal(11, data.ChestPriorty[0]);
        Assert.Equal(1, data.ChestPriorty[1]);
    }

    [Fact]
    public void RewardedChestPicksOnlyRewardsWithPriorityAndDecliningItLowersThatPriority()
    {
        ShopTests.BootWithData();
        var gui = RewardGUI.Instance;
        gui.FlagText = gui.MiddleText = gui.BottomText = gui.ContentText = gui.ButtonText = new GameObject("Text").AddComponent<Text>();
        gui.Image = new GameObject("Image").AddComponent<Image>();
        gui.ImagePositions = new Vector3[TinySettings.Instance.RewardItems.Count];
        var priority = TinyData.Instance.ChestPriorty;
        priority[0] = 0;
        priority[1] = 3;
        int declined = 0;

        for (int i = 0; i < 4; i++)
        {
            Common.RewardPopup(ChestTypeEnum.Rewarded, null, () => declined++);
            Assert.Same(TinySettings.Instance.RewardItems[1], RewardGUI.CurrentReward);
            gui.OnCloseButton();
        }

        Assert.Equal(4, declined);
        Assert.Equal(new[] { 0, 1 }, priority.GetRange(0, 2));
    }
}
