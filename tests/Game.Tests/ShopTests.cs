using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class ShopTests
{
    /// <summary>
    /// Boots with the few settings values the shop, smith and chest jobs read (where no asset
    /// supplies them) and gives NotificationGUI the text and panel its prefab would hold.
    /// </summary>
    internal static void BootWithData()
    {
        var bows = ScriptableObjectBase<Bows>.Instance;
        if (bows.BowInfos == null || bows.BowInfos.Count < 15)
        {
            bows.BowInfos = new List<BowInfo>();
            for (int i = 0; i < 15; i++)
                bows.BowInfos.Add(new BowInfo { Type = (LevelSettingTypeEnum)(i / 5), SlotCount = i % 5 == 0 ? 1 : 2, NormalArrowQuantity = 30, SpecialArrowQuantity = 5 });
        }
        var arrows = ScriptableObjectBase<Arrows>.Instance;
        if (arrows.ArrowInfos == null || arrows.ArrowInfos.Count < 6)
        {
            arrows.ArrowInfos = new List<ArrowInfo>();
            for (int i = 0; i < 6; i++)
                arrows.ArrowInfos.Add(new ArrowInfo { Type = (ArrowType)i, Price = 10, ProductionDuration = 60, ProductionQuantity = 5, ManufactureType = AchievementCategoryType.Manufacture_Normal });
        }
        if (ScriptableObjectBase<Achievements>.Instance.AchievementList == null)
            ScriptableObjectBase<Achievements>.Instance.AchievementList = new List<RalroRo.Achievement>();
        var items = ScriptableObjectBase<ItemSettings>.Instance;
        if (!items.Items.Exists(p => p.ID == "store_upgrade"))
        {
            items.DefaultStoreLimit = 10;
            items.Items.Add(new Item { ID = "store_upgrade", PriceType = CurrencyType.Gem, Price = 5, RewardType = CurrencyType.Storage, Reward = 5 });
        }
        var iap = ProtoLoader<IAPStoreProxySettings>.Instance;
        if (!iap.Products.Exists(p => p.ID == "gem_pack_1"))
            iap.Products.Add(new IAPStoreProduct { ID = "gem_pack_1", GoogleID = "gem_pack_1", IPhoneID = "gem_pack_1" });

        GameHost.Boot();
        GameHost.Frames(3);
    }

    internal static string Notification { get { return NotificationGUI.Instance.Text.text; } }

    [Fact]
    public void GemAndGoldPurchasesPayThePriceGrantTheRewardAndSave()
    {
        BootWithData();
        int gold = TinyData.Instance.Gold, gems = TinyData.Instance.Premium;

        Store.TryPurchase(new Item { PriceType = CurrencyType.Gem, Price = 2, RewardType = CurrencyType.Gold, Reward = 7 });
        Store.TryPurchase(new Item { PriceType = CurrencyType.Gold, Price = 5, RewardType = CurrencyType.Gem, Reward = 1 });

        GameHost.ForgetSaves();
        Assert.Equal(gold + 7 - 5, TinyData.Instance.Gold);
        Assert.Equal(gems - 2 + 1, TinyData.Instance.Premium);
        Assert.Equal("Gold purchased!", Notification);
        Assert.False(TinyData.Instance.AdDisabled);
    }

    [Fact]
    public void ShortOfGoldOrGemsThePurchaseIsRefusedWithItsMessageAndNothingIsTaken()
    {
        BootWithData();
        int gold = TinyData.Instance.Gold, gems = TinyData.Instance.Premium;

        Assert.False(Store.HasEnoughCurrency(new Item { PriceType = CurrencyType.Gold, Price = gold + 1 }));
        Assert.Equal("Not enough gold.", Notification);
        Assert.False(Store.HasEnoughCurrency(new Item { PriceType = CurrencyType.Gem, Price = gems + 1 }));
        Assert.Equal("Not enough gems.", Notification);
        Assert.True(Store.HasEnoughCurrency(new Item { PriceType = CurrencyType.Gem, Price = gems }));

        Assert.Equal(gold, TinyData.Instance.Gold);
        Assert.Equal(gems, TinyData.Instance.Premium);
    }

    [Fact]
    public void AdvertPurchaseGrantsTheRewardWhenTheRewardedVideoCompletes()
    {
        BootWithData();
        int gold = TinyData.Instance.Gold;
        bool succeeded = false;

        Store.TryPurchase(new Item { PriceType = CurrencyType.Advert, RewardType = CurrencyType.Gold, Reward = 7 }, () => succeeded = true);

        Assert.True(succeeded);
        Assert.Equal(gold + 7, TinyData.Instance.Gold);
        Assert.Equal("Thanks for watching! Your reward is here.", Notification);
        Assert.False(TinyData.Instance.AdDisabled);
    }

    [Fact]
    public void RealMoneyPurchaseThatTheStoreAnswersUnpaidGrantsNothingAndKeepsAds()
    {
        BootWithData();
        int gems = TinyData.Instance.Premium;
        int failed = 0, succeeded = 0;

        Store.TryPurchase(new Item { ID = "gem_pack_1", PriceType = CurrencyType.RealMoney, Price = 1, RewardType = CurrencyType.Gem, Reward = 50 }, () => succeeded++, () => failed++);

        Assert.Equal(1, failed);
        Assert.Equal(0, succeeded);
        Assert.Equal(gems, TinyData.Instance.Premium);
        Assert.False(TinyData.Instance.AdDisabled);
        Assert.Equal("The purchase did not go through.", Notification);
    }

    [Fact]
    public void PaidPurchaseWhoseReceiptDoesNotValidateIsNotUnlocked()
    {
        BootWithData();
        int gems = TinyData.Instance.Premium;
        int failed = 0, succeeded = 0;
        Store.TryPurchase(new Item { ID = "gem_pack_1", PriceType = CurrencyType.RealMoney, Price = 1, RewardType = CurrencyType.Gem, Reward = 50 }, () => succeeded++, () => failed++);
        IStoreListener listener = UnityEngine.Object.FindObjectOfType<IAPStoreBehaviour>();
        var paid = new Product(new ProductDefinition("gem_pack_1", "gem_pack_1", ProductType.Consumable), new ProductMetadata(), "{\"Store\":\"GooglePlay\",\"Payload\":\"paid\"}");

        var result = listener.ProcessPurchase(new PurchaseEventArgs(paid));

        Assert.Equal(PurchaseProcessingResult.Complete, result);
        Assert.Equal(0, succeeded);
        Assert.Equal(2, failed);
        Assert.Equal(gems, TinyData.Instance.Premium);
        Assert.False(TinyData.Instance.AdDisabled);
        Assert.Contains("Log: Invalid receipt, not unlocking content", GameHost.Log);
    }

    [Fact]
    public void InterstitialShowsOnlyWithAdsOnAfterMaximumGamesWithoutAdAndTutorial5()
    {
        ProtoLoader<AdTapsyProxySettings>.Instance.IsEnabled = true;
        int shown = 0;
        Action<int> onShown = zone => shown++;
        try
        {
            BootWithData();
            AdTapsy.OnAdShown += onShown;
            int max = TinySettings.Instance.MaximumGamesWithoutAd;
            TinyData.Instance.AdDisabled = true;
            TinyAds.ShowInterstitial();
            Assert.Equal(0, TinyData.Instance.AdCounter);

            TinyData.Instance.AdDisabled = false;
            for (int i = 1; i < max; i++) TinyAds.ShowInterstitial();
            Assert.Equal(max - 1, TinyData.Instance.AdCounter);
            TinyAds.ShowInterstitial();
            Assert.Equal(0, shown);

            TinyData.MarkTutorialCompleted(5);
            TinyAds.ShowInterstitial();
            Assert.Equal(1, shown);
            Assert.Equal(0, TinyData.Instance.AdCounter);
        }
        finally
        {
            AdTapsy.OnAdShown -= onShown;
            ProtoLoader<AdTapsyProxySettings>.Instance.IsEnabled = false;
        }
    }
}
