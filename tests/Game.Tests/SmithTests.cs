/*
 * Tests of the smith: queuing arrow production as SmithJobs, claiming each job once its EndTick
 * has passed, and finishing the rest early for gems. They also cover the store limit that
 * SmithLevel raises, refunds, chest rewards, and the bow and equipment screens reached from the
 * smith. Private Smith and TinyData methods are called by reflection through CallInternal, and
 * screens are opened on the main menu scene through OpenSmith. Results are checked on GUI labels
 * and in TinyData, often after GameHost.ForgetSaves to show they were saved.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class SmithTests
{
    /// <summary>
    /// Arrow type index used by the queue tests; inside this class the name refers to this
    /// constant, not to the ArrowType enum.
    /// </summary>
    const int ArrowType = 1;

    static object CallInternal(Type type, object target, string name, params object[] args)
    {
        // One binding mask finds private static and instance methods alike, and target is null for
        // static ones; if overloads shared a name, GetMethod would throw AmbiguousMatchException.
        return type.GetMethod(name, BindingFlags.Static | BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
    }

    static int MaxQuantityThatCanBeProduced(int type)
    {
        // Returns a count, or one of Smith's error constants, as the limit test below shows.
        return (int)CallInternal(typeof(Smith), null, "MaxQuantityThatCanBeProduced", type);
    }

    static SmithGUI OpenSmith()
    {
        MainMenuTests.MainMenuScene();
        // One frame runs after Show before the screen's instance and labels are used.
        FadeableGUI<SmithGUI>.Show();
        GameHost.Frames(1);
        return SmithGUI.Instance;
    }


    [Fact]
    public void TheSmithScreenQueuesArrowsClaimsThemByTheClockAndSpeedsUpTheRest()
    {
        ShopTests.BootWithData();
        var td = TinyData.Instance;
        var gui = OpenSmith();
        var info = Arrows.GetCachedInfo(0);
        int gold = td.Gold, gems = td.Premium, stock = td.Arrows[0].Quantity;
        Assert.Equal("0/" + Smith.MaxQuantityBasedOnLevel, gui.StoreLimitQuantity.text);
        Assert.False(gui.MiddlePanelTransform.activeSelf);
        Assert.Equal("0", gui.ArrowItems[0].QuantityText.text);

        // A press and release on arrow item 0 queues one batch: ProductionQuantity jobs, each
        // charged PriceInt gold. Their end ticks are ProductionDuration seconds apart, at
        // 10,000,000 ticks per second.
        var e = new PointerEventData(EventSystem.current);
        gui.ArrowItems[0].OnPointerDown(e);
        gui.ArrowItems[0].OnPointerUp(e);

        var jobs = td.SmithJobs;
        Assert.Equal(info.ProductionQuantity, jobs.Count);
        Assert.Equal(gold - jobs.Count * info.PriceInt, td.Gold);
        Assert.Equal(jobs[0].EndTick + info.ProductionDuration * 10000000L, jobs[1].EndTick);
        Assert.True(gui.MiddlePanelTransform.activeSelf);
        Assert.Equal(jobs.Count + "/" + Smith.MaxQuantityBasedOnLevel, gui.StoreLimitQuantity.text);
        Assert.Equal(jobs.Count.ToString(), gui.ProductionItems[0].QuantityText.text);

        // Moving the first job's end into the past lets the next frames claim it, so one arrow
        // joins the stock and one job leaves the queue.
        jobs[0].EndTick = DateTime.UtcNow.Ticks - 1;
        GameHost.Frames(2);
        Assert.Equal(info.ProductionQuantity - 1, jobs.Count);
        Assert.Equal(stock + 1, td.Arrows[0].Quantity);
        Assert.Equal(jobs.Count.ToString(), gui.ProductionItems[0].QuantityText.text);
        // The speed-up costs one gem per started minute of the whole batch, not only of the jobs
        // left; for example, ProductionQuantity 5 and ProductionDuration 30 give ceil(150 / 60) =
        // 3.
        int price = (int)Math.Ceiling(info.ProductionQuantity * info.ProductionDuration / 60.0);
        Assert.Equal(price.ToString(), gui.SpeedButtonText.text);

        // Speeding up finishes every remaining job, takes the gems, adds the arrows and records
        // the price in SpeedUpStats; the reload shows all of it was saved.
        gui.OnSpeedUp();
        GameHost.ForgetSaves();
        td = TinyData.Instance;
        Assert.Empty(td.SmithJobs);
        Assert.Equal(gems - price, td.Premium);
        Assert.Equal(stock + info.ProductionQuantity, td.Arrows[0].Quantity);
        Assert.Equal(price, td.SpeedUpStats[td.SpeedUpStats.Count - 1].Price);
        Assert.False(gui.MiddlePanelTransform.activeSelf);
        Assert.Equal("0/" + Smith.MaxQuantityBasedOnLevel, gui.StoreLimitQuantity.text);
        Assert.Equal(info.ProductionQuantity.ToString(), gui.ArrowItems[0].QuantityText.text);
        GameHost.AssertNoErrorLogged();
    }

    [Fact]
    public void WhenTheChestRollSucceedsTheSmithShowsItsSurpriseBoxWhoseRewardIsClaimed()
    {
        ShopTests.BootWithData();
        // With tutorial 5 complete, reward 0 out of the draw and a 100% chest chance, the surprise
        // box appears.
        TinyData.MarkTutorialCompleted(5);
        TinyData.Instance.ChestPriorty[0] = 0;
        ProtoLoader<TinySettings>.Instance.RewardedChestPercentage = 100;
        var gui = OpenSmith();
        Assert.True(gui.SurpriseBox.activeSelf);
        Assert.Equal("0/" + Smith.MaxQuantityBasedOnLevel, gui.StoreLimitQuantity.text);

        // Clicking the box opens the chest at full scale with reward 1, and the two middle presses
        // watch and then claim, paying its RewardInt in gems after three seconds.
        gui.OnSurpriseBoxClick();
        Assert.False(gui.SurpriseBox.activeSelf);
        var chest = RewardGUI.Instance;
        Assert.Equal(Vector3.one, chest.transform.localScale);
        Assert.Same(TinySettings.Instance.RewardItems[1], RewardGUI.CurrentReward);
        int gems = TinyData.Instance.Premium;
        chest.OnMiddleButton();
        chest.OnMiddleButton();
        GameHost.Seconds(3);
        Assert.Equal(gems + RewardGUI.CurrentReward.RewardInt, TinyData.Instance.Premium);
        GameHost.AssertNoErrorLogged();
    }

    [Fact]
    public void OnTheBowScreenABowIsBoughtAndEquippedItsSlotIsFilledThroughTheEquipmentScreenAndEmptiedByABowWithoutSlots()
    {
        ShopTests.BootWithData();
        var td = TinyData.Instance;
        var bow = Bows.Instance.BowInfos[1];
        // The bow tutorial is completed, and XP and gold are set so that bow 1 can be bought with
        // 10 gold left over.
        TutorialManager.MarkTutorialCompleted(TutorialManager.Tutorial_Bow_ID);
        td.XP = bow.XPRequired;
        td.Gold = bow.PriceInt + 10;
        td.Arrows[1].Quantity = 3;
        var gui = OpenSmith();
        var slot = gui.SlotItems[1];
        Assert.False(slot.Slot.activeSelf);

        gui.ShowBowGUI();
        gui.BowItems[1].OnSelect();
        var information = gui.BowInformation;
        Assert.Equal(bow.PriceInt.ToString(), information.PriceRequirementText.text);
        Assert.True(information.BuyButton.activeSelf);
        // Buying equips the new bow, unequips bow 0 and moves the tick to bow 1.
        information.Buy();
        Assert.Equal(10, td.Gold);
        Assert.True(td.BowList[1].Bought && td.BowList[1].Equipped);
        Assert.False(td.BowList[0].Equipped);
        Assert.False(information.RequirementPanel.activeSelf);
        Assert.True(gui.BowItems[1].Tick.activeSelf);
        Assert.False(gui.BowItems[0].Tick.activeSelf);

        gui.ShowSmithGUI();
        // With bow 1 equipped, the second arrow slot is shown and is empty.
        Assert.True(slot.Slot.activeSelf && slot.Empty.activeSelf);
        var e = new PointerEventData(EventSystem.current);
        slot.OnPointerClick(e);
        var equipment = EquipmentGUI.Instance;
        Assert.True(equipment.SlotItems[0].gameObject.activeSelf);
        Assert.False(equipment.SlotItems[1].gameObject.activeSelf);
        Assert.Equal(LanguageManager.Get("equip_pick"), equipment.InfoText.text);
        // Picking the first listed item puts arrow type 1 into the first selection, and the slot
        // shows its quantity of 3.
        equipment.SlotItems[0].OnPointerClick(e);

        Assert.Equal(new[] { 1, -1 }, td.SelectedArrows);
        Assert.False(equipment.gameObject.activeSelf);
        Assert.False(slot.Empty.activeSelf);
        Assert.Equal("3", slot.CurrentQuantityText.text);

        var menu = MainMenuAnimationController.Instance;
        gui.ShowBowGUI();
        // Equipping bow 0 again clears both arrow selections and shows ManBows[0]; the reload
        // shows bow 1 stays bought.
        gui.BowItems[0].OnEquipButton();
        Assert.True(gui.BowItems[0].Tick.activeSelf);
        Assert.True(menu.ManBows[0].activeSelf && !menu.ManBows[1].activeSelf);
        GameHost.ForgetSaves();
        td = TinyData.Instance;
        Assert.True(td.BowList[1].Bought && td.BowList[0].Equipped && !td.BowList[1].Equipped);
        Assert.Equal(new[] { -1, -1 }, td.SelectedArrows);
        GameHost.AssertNoErrorLogged();
    }

    [Fact]
    public void ProductionTakesOneArrowTypeAtATimeUpToTheStoreLimitThatUpgradesRaise()
    {
        ShopTests.BootWithData();
        // There is enough gold that cost never limits the queue.
        TinyData.Instance.Gold = 100000;
        int limit = Smith.MaxQuantityBasedOnLevel;
        // With an empty queue, the amount that can be produced is the smaller of the store limit
        // and one batch.
        Assert.Equal(Math.Min(limit, Arrows.GetCachedInfo(ArrowType).ProductionQuantity), MaxQuantityThatCanBeProduced(ArrowType));

        // One queued job of type 1 blocks any other type with ERROR_STORE_TOO_MANY_PRODUCT, and
        // filling the queue to the limit gives ERROR_STORE_LIMIT_REACHED.
        Smith.AddToQueue(ArrowType, 1);
        Assert.Equal(Smith.ERROR_STORE_TOO_MANY_PRODUCT, MaxQuantityThatCanBeProduced(ArrowType + 1));
        Smith.AddToQueue(ArrowType, limit - 1);
        Assert.Equal(Smith.ERROR_STORE_LIMIT_REACHED, MaxQuantityThatCanBeProduced(ArrowType));

        // One more SmithLevel adds StoreUpgradeItem.RewardInt to the limit (for example, 10 plus 5
        // gives 15), so production is possible again.
        TinyData.Instance.SmithLevel++;
        Assert.Equal(limit + Smith.StoreUpgradeItem.RewardInt, Smith.MaxQuantityBasedOnLevel);
        Assert.True(MaxQuantityThatCanBeProduced(ArrowType) > 0);
    }

    [Fact]
    public void RemoveFromQueueRefundsTheGoldOfEachRemovedJob()
    {
        ShopTests.BootWithData();
        int gold = TinyData.Instance.Gold;
        Smith.AddToQueue(ArrowType, 2);

        // Removing the type's jobs returns the gold they cost, so gold is back to its starting
        // value.
        CallInternal(typeof(Smith), null, "RemoveFromQueue", ArrowType);

        Assert.Empty(TinyData.Instance.SmithJobs);
        Assert.Equal(gold, TinyData.Instance.Gold);
    }

    [Fact]
    public void ChestRewardsGrantGoldGemsAndExperience()
    {
        ShopTests.BootWithData();
        int gold = TinyData.Instance.Gold, gems = TinyData.Instance.Premium, xp = TinyData.Instance.XP;

        // Each reward is granted according to its RewardType, and the reload shows gold, gems and
        // XP were all saved.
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

        // Claim trace: 10 rises to 11. Decline trace: 1 stays at 1, because the priority does not
        // drop below one.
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
        var priority = TinyData.Instance.ChestPriorty;
        priority[0] = 0;
        priority[1] = 3;
        int declined = 0;

        for (int i = 0; i < 4; i++)
        {
            // Each close calls the decline callback; reward 1's priority goes 3 to 2 to 1 and then
            // stays at 1, while reward 0 at priority 0 is never picked.
            Common.RewardPopup(ChestTypeEnum.Rewarded, null, () => declined++);
            Assert.Same(TinySettings.Instance.RewardItems[1], RewardGUI.CurrentReward);
            gui.OnCloseButton();
        }

        Assert.Equal(4, declined);
        Assert.Equal(new[] { 0, 1 }, priority.GetRange(0, 2));
    }
}
