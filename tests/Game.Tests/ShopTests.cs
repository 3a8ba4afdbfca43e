/*
 * Tests of the shop tabs, the purchase confirmation, store purchases, interstitial ads and the
 * rewarded chest, each starting from BootWithData with the data shipped in Resources. Shop slots
 * are driven as a player would use them: Click sends a pointer click to a ShopItemGUI, and the
 * results are read from labels, from the NotificationGUI text and from TinyData. Real-money
 * purchases go through Store and the IAPStoreBehaviour listener, and the tests show that an unpaid
 * purchase or one whose receipt fails validation grants nothing.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class ShopTests
{
    /// <summary>
    /// Boots from an empty save; the shop, smith and chest jobs read the data shipped in Resources/.
    /// </summary>
    internal static void BootWithData()
    {
        GameHost.Boot();
        GameHost.Frames(3);
    }

    /// <summary>
    /// Text of the most recent notification, used to check the outcome of each purchase.
    /// </summary>
    internal static string Notification { get { return NotificationGUI.Instance.Text.text; } }

    static ShopItemGUI[] Items { get { return ShopGUI.Instance.Items; } }

    /// <summary>
    /// Reads one label from every shop slot in slot order, so a whole row can be compared at once.
    /// </summary>
    static string[] Texts(Func<ShopItemGUI, Text> text)
    {
        return Array.ConvertAll(Items, i => text(i).text);
    }

    /// <summary>
    /// Taps a shop slot's button.
    /// </summary>
    static void Click(int slot)
    {
        // Calls the slot's own click handler, so the same logic runs as on a tap.
        Items[slot].OnClickHandler.OnPointerClick(new PointerEventData(EventSystem.current));
    }


    [Fact]
    public void ShopListsTheGoldThenTheGemItemsWithTheirPrices()
    {
        BootWithData();

        // Gold items are priced in gems: there are six slots, each price has its image shown, and
        // the remove-ads objects stay hidden on this tab.
        ShopGUI.ShowGold();
        GameHost.Seconds(1);
        var shop = ShopGUI.Instance;
        Assert.Equal("Gold", shop.LabelText.text);
        Assert.Equal(new[] { "100", "275", "600", "1300", "3500", "7500" }, Texts(i => i.RewardText));
        Assert.Equal(new[] { "10", "25", "50", "100", "250", "500" }, Texts(i => i.PriceText));
        Assert.All(Items, i => Assert.True(i.PriceImage.gameObject.activeSelf));
        Assert.All(shop.RemoveAds, o => Assert.False(o.activeSelf));

        // The gem tab shows the remove-ads objects, and its first slot is paid for by watching a
        // video.
        ShopGUI.ShowGem();
        GameHost.Seconds(1);
        Assert.Equal("Gems", shop.LabelText.text);
        Assert.Equal(new[] { "5", "50", "170", "300", "650", "1400" }, Texts(i => i.RewardText));
        // A real-money price is the store's localized string: none from the stand-in ("failed" for a product it lacks).
        Assert.Equal(new[] { "Watch a video", "", "", "", "", "" }, Texts(i => i.PriceText));
        Assert.All(shop.RemoveAds, o => Assert.True(o.activeSelf));
        GameHost.AssertNoErrorLogged();
    }

    [Fact]
    public void ConfirmedGoldItemIsPaidInGemsGrantedAndSavedAndShortOfGemsTheGemPanelOpens()
    {
        BootWithData();
        int gold = TinyData.Instance.Gold, gems = TinyData.Instance.Premium;
        ShopGUI.ShowGold();
        GameHost.Seconds(1);

        // Slot 0 sells 100 gold for 10 gems; confirming closes the dialog, and the reload shows
        // gold +100 and gems -10 were saved.
        Click(0);
        var confirm = ConfirmationGUI.Instance;
        Assert.Equal("Buy 100 gold for 10?", confirm.ItemDescription.text);
        Assert.Equal("Buy for 10", confirm.BuyButtonText.text);
        confirm.OnBuyButton();

        Assert.False(confirm.gameObject.activeSelf);
        Assert.Equal("Purchase successful!", Notification);
        GameHost.ForgetSaves();
        Assert.Equal(gold + 100, TinyData.Instance.Gold);
        Assert.Equal(gems - 10, TinyData.Instance.Premium);

        // The gems left are now below the price, so the click shows "Not enough gems." and, one
        // second later, the gem tab, with no gems taken.
        Click(0);
        Assert.Equal("Not enough gems.", Notification);
        GameHost.Seconds(1);
        Assert.Equal("Gems", ShopGUI.Instance.LabelText.text);
        Assert.Equal(gems - 10, TinyData.Instance.Premium);
        GameHost.AssertNoErrorLogged();
    }

    [Fact]
    public void VideoItemRewardsWhenTheVideoCompletesAndRealMoneyItemThatTheStoreAnswersUnpaidGrantsNothing()
    {
        BootWithData();
        int gems = TinyData.Instance.Premium;
        ShopGUI.ShowGem();
        var confirm = ConfirmationGUI.Instance;

        // The video slot grants its 5 gems as soon as the purchase is confirmed.
        Click(0);
        Assert.Equal("Watch a video to get 5?", confirm.ItemDescription.text);
        confirm.OnBuyButton();
        Assert.False(confirm.gameObject.activeSelf);
        Assert.Equal(gems + 5, TinyData.Instance.Premium);
        Assert.Equal("Thanks for watching! Your reward is here.", Notification);

        // Slot 1 is a real-money item; the store answers it unpaid, so gems and AdDisabled are
        // unchanged and the failure notice is shown.
        Click(1);
        Assert.True(confirm.gameObject.activeSelf);
        confirm.OnBuyButton();
        Assert.False(confirm.gameObject.activeSelf);
        Assert.Equal(gems + 5, TinyData.Instance.Premium);
        Assert.False(TinyData.Instance.AdDisabled);
        Assert.Equal("The purchase did not go through.", Notification);
        GameHost.AssertNoErrorLogged();
    }

    [Fact]
    public void PaidPurchaseWhoseReceiptDoesNotValidateIsNotUnlocked()
    {
        BootWithData();
        int gems = TinyData.Instance.Premium;
        int failed = 0, succeeded = 0;
        // The counters record which of TryPurchase's callbacks runs, and how many times.
        Store.TryPurchase(ItemSettings.Instance.Items.Find(p => p.ID == "gem_pack_1"), () => succeeded++, () => failed++);
        IStoreListener listener = UnityEngine.Object.FindObjectOfType<IAPStoreBehaviour>();
        var paid = new Product(new ProductDefinition("gem_pack_1", "gem_pack_1", ProductType.Consumable), new ProductMetadata(), "{\"Store\":\"GooglePlay\",\"Payload\":\"paid\"}");

        // This receipt fails validation, yet ProcessPurchase returns Complete; the failure
        // callback runs twice and nothing is granted.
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
        // Set before BootWithData and reset in finally, together with the OnAdShown handler, so
        // other tests keep ads off.
        ProtoLoader<AdTapsyProxySettings>.Instance.IsEnabled = true;
        int shown = 0;
        Action<int> onShown = zone => shown++;
        try
        {
            BootWithData();
            AdTapsy.OnAdShown += onShown;
            int max = TinySettings.Instance.MaximumGamesWithoutAd;
            // With AdDisabled set, the call does not count toward an ad and AdCounter stays at 0.
            TinyData.Instance.AdDisabled = true;
            TinyAds.ShowInterstitial();
            Assert.Equal(0, TinyData.Instance.AdCounter);

            TinyData.Instance.AdDisabled = false;
            // Example with max = 5: calls 1 to 4 raise AdCounter to 4, and the fifth call shows
            // nothing while tutorial 5 is incomplete.
            for (int i = 1; i < max; i++) TinyAds.ShowInterstitial();
            Assert.Equal(max - 1, TinyData.Instance.AdCounter);
            TinyAds.ShowInterstitial();
            Assert.Equal(0, shown);

            // Once tutorial 5 is complete, the next call shows one ad and resets AdCounter to 0.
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

    [Fact]
    public void RewardedChestShowsItsRewardAndTheWatchedVideoMakesItClaimableAndClaimedItPays()
    {
        BootWithData();
        // A priority of 0 keeps reward 0 out of the draw; the labels below show a gems reward of
        // x2.
        TinyData.Instance.ChestPriorty[0] = 0;

        Common.RewardPopup(ChestTypeEnum.Rewarded, null, null);
        var chest = RewardGUI.Instance;
        Assert.Equal(new[] { "Reward", "Gems", "x2", "Watch", "Watch a short video to get a reward." },
            new[] { chest.FlagText.text, chest.MiddleText.text, chest.BottomText.text, chest.ButtonText.text, chest.ContentText.text });

        // The first press watches the video and turns the button into Claim; the second press
        // claims, and three seconds later 2 gems have been added.
        chest.OnMiddleButton();
        Assert.Equal(new[] { "Claim", "Your reward is ready." }, new[] { chest.ButtonText.text, chest.ContentText.text });
        int gems = TinyData.Instance.Premium;
        chest.OnMiddleButton();
        GameHost.Seconds(3);
        Assert.Equal(gems + 2, TinyData.Instance.Premium);
        GameHost.AssertNoErrorLogged();
    }
}
