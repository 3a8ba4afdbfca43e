/*
 * Drives the smith menu, a singleton loaded from a prefab that switches between an arrow
 * production panel and a bow panel through IsBowActive and two sets of HerpElements. Recalculate
 * is the central redraw: it claims finished work, groups the TinyData.Instance.SmithJobs queue
 * into production items, and refreshes arrow items, slot items, the store limit text and the
 * refill panel. Every action here that changes arrows, jobs or SmithLevel ends by calling it.
 * Reward animations run as chained ActionManager steps tracked by RewardToken, and OnDisable
 * applies any reward still pending when the menu goes away.
 */
using System;
using UnityEngine;
using RalroRo.Helpers;
using ActionManagment;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using RalroRo;
using RalroRo.Attributes;

[RalroRoSingleton(LoadFromPrefab = true, PrefabName = "GUI/Menu/SmithGUI")]
public class SmithGUI : FadeableGUI<SmithGUI>
{
    /// <summary>
    /// Alpha given to the images of production items that have no job, applied in
    /// HideProductionJob.
    /// </summary>
    public float OffAlpha = 0.7f;

    public Text StoreLimitQuantity;

    public SmithArrowItemGUI[] ArrowItems;

    public GameObject MiddlePanelTransform;
    public SmithProductionItemGUI[] ProductionItems;
    public Text ProductionStatisticText;

    public GameObject[] ProductionElements;

    public Text SpeedButtonText;
    public Sprite OffSprite;

    public Text BottomFlagText;
    public Image BottomFlagLeft;
    public Image BottomFlagRight;

    public SmithSlotItemGUI[] SlotItems;

    public Image LeftPanelTopImage;
    public Text LeftPanelTopText;

    public Sprite ArrowsSprite;
    public Sprite BowsSprite;

    public GameObject SideGreenIcon;

    public Transform TutorialInput_2_7;

    /// <summary>
    /// Static, so the store-limit notification and sound in TryAddToQueue play only once while
    /// SmithArrowItemGUI.ReferenceFrameCount keeps the same value, however many add attempts
    /// arrive.
    /// </summary>
    private static int notificationFrameCount;
    /// <summary>
    /// Chest chosen in show when the surprise box appears; OnSurpriseBoxClick passes it to the
    /// reward popup.
    /// </summary>
    private ChestTypeEnum chestToShow;

    protected override bool HeightMatch { get { return true; } }

    /// <summary>
    /// Static delegates that cast their object argument back to SmithGUI; the ActionManager calls
    /// below pass this as that argument, so one delegate instance serves every call.
    /// </summary>
    public static System.Action<object, float> StoreLimitPanelScaleUpAction = (o, f) => ((SmithGUI)o).StoreLimitPanelScaleUp(f);
    public static System.Action<object, float> StoreLimitPanelScaleDownAction = (o, f) => ((SmithGUI)o).StoreLimitPanelScaleDown(f);
    public static System.Action<object> StartStorageRewardAnimationAction = (o) => ((SmithGUI)o).StartStorageRewardAnimation();
    public static System.Action<object, float> StorageUpgradeRewardAction = (o, f) => ((SmithGUI)o).StorageUpgradeReward(f);
    public static System.Action<object> StorageUpgradeRewardEndAction = (o) => ((SmithGUI)o).StorageUpgradeRewardEnd();

    /// <summary>
    /// Timing for the press-and-hold repeat in SmithProductionItemGUI.OnPointerDown, which passes
    /// these three values to EnumeratorExtension.PeriodicAcceleratingEnumerator.
    /// </summary>
    public const float PeriodicStartDelay = 0.2f;
    public const float PeriodicEndDelay = 0.01f;
    public const float PeriodicDecrease = 0.01f;
    
    /// <summary>
    /// The store limit panel grows from scale 1 to this factor and back, each way over
    /// scaleDuration seconds, around a storage reward count-up.
    /// </summary>
    private const float rewardEndScale = 1.2f;
    private const float scaleDuration = 0.3f;

    /// <summary>
    /// Shows the side button that leads to the other mode. It stays hidden until the player's level
    /// reaches the requirement of BowInfos[1], and its sprite and label name the mode not currently
    /// shown.
    /// </summary>
    public void RefreshSidePanel()
    {
        if (TinyData.CurrentLevel < Bows.Instance.BowInfos[1].LevelRequirement)
        {
            LeftPanelTopImage.gameObject.SetActive(false);
            return;
        }

        LeftPanelTopImage.gameObject.SetActive(true);

        LeftPanelTopImage.sprite = IsBowActive ? ArrowsSprite : BowsSprite;
        LeftPanelTopText.text = LanguageManager.Get(IsBowActive ? "arrows" : "bows");

        if (!IsBowActive)
        {
            var isGreen = false;
            var selectedSetting = TinyData.Instance.SelectedSetting;
            // Bows are grouped five per setting, so setting 2 checks indices 10 through 14; the
            // green icon lights when any of them has enough XP and has not been seen.
            for (int i = selectedSetting * 5; i < (selectedSetting + 1) * 5; i++)
            {
                isGreen |= Bows.Instance.BowInfos[i].HasEnoughXP && !TinyData.Instance.BowList[i].Seen;
            }

            SideGreenIcon.SetActive(isGreen);
        }
        else
        {
            SideGreenIcon.SetActive(false);
        }
    }

    /// <summary>
    /// Tries to queue the largest batch of the given arrow type that Smith allows. -2 and -1 from
    /// MaxQuantityThatCanBeProduced are failure codes, and only other values reach the currency
    /// check.
    /// </summary>
    public void TryAddToQueue(int type)
    {
        var quantity = Smith.MaxQuantityThatCanBeProduced(type);
        if (quantity == -2)
        {
            // Guard on the shared frame counter keeps repeated presses from stacking the same
            // notification and sound.
            if (notificationFrameCount != SmithArrowItemGUI.ReferenceFrameCount)
            {
                notificationFrameCount = SmithArrowItemGUI.ReferenceFrameCount;
                NotificationGUI.DisplayText(LanguageManager.Get("store_limit_reached"));
                AudioManagerGenerated.Assets_Resources_BundleResources_Internal_Audio_smith_full_smith_full_wav.Play();
            }
        }
        else if (quantity == -1)
        {
            NotificationGUI.DisplayText(LanguageManager.Get("too_many_arrows_to_produce"));
        }
        else if (!Smith.IsEnoughCurrency(type, quantity))
        {
            //Open Pricing panel for specific item
            Arrows.GetCachedInfo(type).OpenPricePanel();
            NotificationGUI.DisplayText(LanguageManager.Get("Not enough currency"));
        }
        else
        {
            // Recalculate after queuing so the new job shows up as a production item.
            Smith.AddToQueue(type, quantity);
            Recalculate();
        }
    }

    /// <summary>
    /// During the Say Hi smith tutorial, Herps is cleared around base.show and then restored, so
    /// base.show sees no Herps while the array is kept for later.
    /// </summary>
    protected override bool show(Action onHide = null)
    {
        HerpElement[] herps = null;
        if (TutorialManager.Tutorial_Smith_Say_Hi)
        {
            herps = this.Herps;
            this.Herps = null;
        }

        var isShown = base.show(onHide);

        if (TutorialManager.Tutorial_Smith_Say_Hi)
        {
            this.Herps = herps;
        }
        if (isShown)
        {
            // The surprise box is offered only after the bow tutorial is done, with a
            // RewardedChestPercentage chance and only when a rewarded video is ready.
            if (TinyData.IsTutorialCompleted(TutorialManager.Tutorial_Bow_ID))
            {
                chestToShow = ChestTypeEnum.None;
                if (RandomExtension.Percentage(ProtoLoader<TinySettings>.Instance.RewardedChestPercentage) && TinyAds.IsRewardVideoReadyToShow)
                {
                    chestToShow = ChestTypeEnum.Rewarded;
                }

                if (chestToShow != ChestTypeEnum.None)
                {
                    ShowRewardBox();
                }
            }

            ShowSelectedGUI();

            MainMenuControl.Instance.StartBlurEffect();

            // ShowSelectedGUI returns early during the Say Hi tutorial, so this call makes sure
            // the production panel is drawn in smith mode even then.
            if (!IsBowActive)
            {
                Recalculate();
            }

            // Rebinds the bow items to the currently selected setting each time the menu opens.
            SetupBows();
        }
        return isShown;
    }

    /// <summary>
    /// Both herp sets are hidden on close, so the next show starts from whichever set
    /// ShowSelectedGUI reopens.
    /// </summary>
    protected override bool hide()
    {
        var isHidden = base.hide();

        if (isHidden)
        {
            MainMenuControl.Instance.StopBlurEffect();

            for (int i = 0, maxi = BowHerps.Length; i < maxi; i++)
            {
                BowHerps[i].hide();
            }
            for (int i = 0, maxi = SmithHerps.Length; i < maxi; i++)
            {
                SmithHerps[i].hide();
            }
        }

        return isHidden;
    }

    #region SmithGUI

    /// <summary>
    /// Redraws the smith panel from TinyData and Smith. It is the finish callback of the first
    /// production item's countdown and the follow-up to every queue, purchase, refill and slot
    /// change here.
    /// </summary>
    public void Recalculate()
    {
        
        // Finished jobs are claimed here except during the produce tutorials, when
        // RecalculateDuration keeps the queue's end time from arriving.
        if(!TutorialManager.Tutorial_Smith_Produce && !TutorialManager.Tutorial_Bow_Produce)
        {
            Smith.ClaimArrows(false);
        }
        RecalculateDuration();
        var enabledItem = 0;

        MiddlePanelTransform.SetActive(TinyData.Instance.SmithJobs.Count > 0);

        if (TinyData.Instance.SmithJobs.Count >0 )
        {
            // Consecutive jobs of the same InternalType form one production item; quantity holds
            // the index where the current run starts. Jobs A, A, B give ShowProductionJob(0, 0, 2)
            // inside the loop and ShowProductionJob(2, 1, 3) after it, so two items show.
            var firstType = TinyData.Instance.SmithJobs[0].InternalType;
            var quantity = 0;
            var productionIndex = 0;

            for (int i = 1; i < TinyData.Instance.SmithJobs.Count; i++)
            {
                if (firstType != TinyData.Instance.SmithJobs[i].InternalType)
                {
                    ShowProductionJob(quantity, productionIndex, i);

                    enabledItem++;
                    productionIndex++;
                    firstType = TinyData.Instance.SmithJobs[i].InternalType;
                    quantity = i;
                }
            }

            ShowProductionJob(quantity, productionIndex, TinyData.Instance.SmithJobs.Count);

            enabledItem++;

            // The refill-all offer only appears when the queue is empty.
            RefillAllPanel.localScale = Vector3.zero;
        }
        else
        {
            // During the first two smith tutorial steps the refill panel stays hidden even if
            // Store.CanRefill is true.
            if (!TutorialManager.Tutorial_Smith_First && !TutorialManager.Tutorial_Smith_Second)
            {
                var canRefill = Store.CanRefill;
                if (canRefill)
                {
                    RefillText.text = Store.RefillPrice.ToStringFast();
                }
                RefillAllPanel.localScale = canRefill ? Vector3.one : Vector3.zero;
            }
            else
            {
                RefillAllPanel.localScale = Vector3.zero;
            }
        }

        for (int i = 0, maxi = ProductionElements.Length; i < maxi; i++)
        {
            ProductionElements[i].SetActive(TinyData.Instance.SmithJobs.Count > 0);
        }

        // Items past the last run are reset to the off look and lose their click callback.
        for (int i = enabledItem; i < ProductionItems.Length; i++)
        {
            HideProductionJob(i);
        }

        // ArrowItems is indexed by position in TinyData.Instance.Arrows, so it needs at least as
        // many entries as there are arrow types.
        for(int i = 0, maxi = TinyData.Instance.Arrows.Count; i < maxi; i++)
        {
            ArrowItems[i].Setup(TinyData.Instance.Arrows[i]);
        }

        // StorageUpgradeReward rewrites this same text during its count-up, and the next
        // Recalculate restores it.
        StoreLimitQuantity.text = Smith.ArrowsQuantityWithPoduction.ToStringFast() + "/" + Smith.MaxQuantityBasedOnLevel.ToStringFast();

        // Flag colors and label follow the selected setting, which indexes
        // Shooters.Instance.Colors.
        BottomFlagLeft.color = Shooters.Instance.Colors[TinyData.Instance.SelectedSetting];
        BottomFlagRight.color = Shooters.Instance.Colors[TinyData.Instance.SelectedSetting];
        BottomFlagText.text = LanguageManager.Get("arrows_label_" + TinyData.Instance.SelectedSetting);

        for (int i = 0, maxi = SlotItems.Length; i < maxi; i++)
        {
            SlotItems[i].Setup();
        }
    }
    public SmithGUI() { }

    #region Herp Callbacks

    /// <summary>
    /// Single elements of the smith panel, each shown by its own method below.
    /// </summary>
    public HerpElement BottomHerp;
    public HerpElement StoreUpgradeHerp;
    public HerpElement TopHerp;
    public HerpElement MiddleHerp;

    internal void ShowBottomGUI()
    {
        BottomHerp.show();
    }

    internal void ShowMiddleGUI()
    {
        MiddleHerp.show();
    }

    internal void ShowTopGUI()
    {
        TopHerp.show();
    }

    internal void ShowStoreUpgradeGUI()
    {
        StoreUpgradeHerp.show();
    }

    #endregion


    /// <summary>
    /// Fills production item productionIndex for the run of jobs from firstIndex up to but not
    /// including i. The count shown is the run length times the first job's Quantity, so 3 jobs of
    /// 10 show 30.
    /// </summary>
    private void ShowProductionJob(int firstIndex, int productionIndex, int i)
    {
        // Type is read once, outside the callback, so the click removes this run's InternalType
        // even after the queue changes.
        int type = TinyData.Instance.SmithJobs[i - 1].InternalType;
        ProductionItems[productionIndex].ItemImage.color = ProductionItems[productionIndex].ItemImage.color.SetAlpha(1.0f);
        ProductionItems[productionIndex].ItemImage.sprite = Arrows.ImageFromType(TinyData.Instance.SmithJobs[i - 1].Type);
        ProductionItems[productionIndex].SetActiveChildren(true);
        ProductionItems[productionIndex].QuantityText.text = ((i - firstIndex) * TinyData.Instance.SmithJobs[firstIndex].Quantity).ToStringFast();

        ProductionItems[productionIndex].OnClickCallback = () =>
        {
            RemoveFromQueue(type);
        };

        // Only the first item runs a countdown, on SmithJobs[0]; it redraws the time text each
        // frame and calls Recalculate when that job ends.
        if (productionIndex == 0)
        {
            ProductionItems[productionIndex].StartCountDown(TinyData.Instance.SmithJobs[0], RecalculateDuration, Recalculate);
        }
    }
    /// <summary>
    /// Resets an unused production item: off sprite, OffAlpha, children hidden and no click action.
    /// </summary>
    private void HideProductionJob(int productionIndex)
    {
        ProductionItems[productionIndex].ItemImage.color = ProductionItems[productionIndex].ItemImage.color.SetAlpha(OffAlpha);
        ProductionItems[productionIndex].ItemImage.sprite = OffSprite;
        ProductionItems[productionIndex].SetActiveChildren(false);
        ProductionItems[productionIndex].OnClickCallback = null;
    }

    public void RemoveFromQueue(int type)
    {
        Smith.RemoveFromQueue(type);
        Recalculate();
    }

    /// <summary>
    /// Shows the time left until the last job's EndTick, which is when the whole queue finishes,
    /// plus the gem cost of speeding up.
    /// </summary>
    private void RecalculateDuration()
    {
        if (TinyData.Instance.SmithJobs.Count > 0)
        {
            // In the produce tutorials the last EndTick is reset to now plus the sum of all
            // durations on every call, so the remaining time stays fixed; two jobs of 10 seconds
            // always show 20 seconds.
            if (TutorialManager.Tutorial_Smith_Produce || TutorialManager.Tutorial_Bow_Produce)
            {
                long TotalDuration = 0;
                for (int i = 0; i < TinyData.Instance.SmithJobs.Count; i++)
                {
                    TotalDuration += TinyData.Instance.SmithJobs[i].Duration;
                }


                TinyData.Instance.SmithJobs.LastOrDefault().EndTick = DateTime.UtcNow.Ticks + TotalDuration;
            }

            var diff = TinyData.Instance.SmithJobs.LastOrDefault().EndTick - DateTime.UtcNow.Ticks;
            // EndTick and UtcNow.Ticks are both 100-nanosecond ticks, so their difference builds
            // the TimeSpan directly.
            var timeSpan = new System.TimeSpan(diff);
            ProductionStatisticText.text = timeSpan.GetFormattedTime();
            SpeedButtonText.text = Smith.SpeedUpGemCost.ToStringFast();
        }
        else
        {
            ProductionStatisticText.text = string.Empty;
        }
    }

    /// <summary>
    /// Passes true to Smith.ClaimArrows, where Recalculate passes false; when Smith.CanSpeedUp is
    /// false the gem shop opens instead.
    /// </summary>
    public void OnSpeedUp()
    {
        if (Smith.CanSpeedUp)
        {
            Smith.ClaimArrows(true);
            Recalculate();
        }
        else
        {
            ShopGUI.ShowGem();
        }
    }

    /// <summary>
    /// Same claim as OnSpeedUp but without the CanSpeedUp check or the gem shop fallback.
    /// </summary>
    public void ForceSpeedUp()
    {
        Smith.ClaimArrows(true);
        Recalculate();
    }

    public void OnHideButton()
    {
        Hide();
    }

    /// <summary>
    /// Opens PurchaseGUI for the store limit upgrade, describing the limit at the current and the
    /// next SmithLevel. During the smith tutorial the buy button grants the upgrade for free and
    /// gets a TutorialElement for the purchase step.
    /// </summary>
    public void OnStoreLimitUpgrade()
    {
        PurchaseGUI.Instance.Initialize();
        PurchaseGUI.Instance.SetPrice(Smith.StoreUpgradeItem.PriceInt);
        PurchaseGUI.Instance.SetPriceSprite(Smith.StoreUpgradeItem.PriceSprite);
        PurchaseGUI.Instance.SetDescription(LanguageManager.GetFormat("purchase_store_upgrade", Smith.MaxQuantityBasedOnLevel, Smith.MaxQuantityBasedOnNextLevel));
        if (TutorialManager.ActiveTutorialID != TutorialManager.Tutorial_Smith_ID)
        {
            PurchaseGUI.Instance.CancelAction = OnStoreUpgradeCancel;
            PurchaseGUI.Instance.BuyAction = OnStoreUpgradeBuy;
        }
        else
        {
            PurchaseGUI.Instance.CancelAction = OnStoreUpgradeCancel;
            PurchaseGUI.Instance.BuyAction = OnStoreUpgradeFree;
        }
        if (TutorialManager.ActiveTutorialID == TutorialManager.Tutorial_Smith_ID)
        {
            TutorialElement tutorialElement = PurchaseGUI.Instance.BuyButton.AddComponent<TutorialElement>();
            tutorialElement.SequenceID = TutorialManager.Tutorial_Smith_ID;
            tutorialElement.Step = TutorialManager.Tutorial_Smith_Store_Upgrade_Purchase_ID;
        }
        PurchaseGUI.Instance.Draw();
    }

    public void OnStoreUpgradeBuy()
    {
        // The third argument sets CanClose to false; OnPurchaseFinish and OnStoreUpgradeCancel set
        // it back to true.
        Store.TryPurchase(Smith.StoreUpgradeItem, OnPurchaseFinish, () => PurchaseGUI.Instance.CanClose = false);
    }

    public void OnStoreUpgradeFree()
    {
        OnPurchaseFinish();
    }

    public void OnPurchaseFinish()
    {
        // One level per purchase; Recalculate then redraws the store limit text from
        // Smith.MaxQuantityBasedOnLevel.
        TinyData.Instance.SmithLevel++;
        PurchaseGUI.Instance.CanClose = true;
        Recalculate();
    }

    public void OnStoreUpgradeCancel()
    {
        PurchaseGUI.Instance.CanClose = true;
    }

    #endregion


    #region BowGUI

    public GameObject SmithNode;
    public GameObject SpeedUpButtonNode;
    public GameObject StorePlusSignNode;

    /// <summary>
    /// True while the bow panel is shown and false for the smith panel. hide does not reset it, so
    /// show reopens the last mode through ShowSelectedGUI.
    /// </summary>
    internal bool IsBowActive;

    public HerpElement[] SmithHerps;
    public HerpElement[] BowHerps;

    /// <summary>
    /// Set by SetupBows to the first bow index of the selected setting.
    /// </summary>
    public int SelectedBow;

    public BowInformationGUI BowInformation;
    public BowItemGUI[] BowItems;

    public Transform RefillAllPanel;
    public Text RefillText;


    /// <summary>
    /// Swaps the smith herps for the bow herps and refreshes the bow items and bow information.
    /// </summary>
    public void ShowBowGUI()
    {
        IsBowActive = true;

        for (int i = 0, maxi = SmithHerps.Length; i < maxi; i++)
        {
            SmithHerps[i].hide();
        }
        for (int i = 0, maxi = BowHerps.Length; i < maxi; i++)
        {
            BowHerps[i].show();
        }

        RefreshBowsGUI();
    }

    /// <summary>
    /// Invalid equipped items are removed before Recalculate so the slot items do not draw from
    /// removed selections.
    /// </summary>
    public void ShowSmithGUI()
    {
        IsBowActive = false;

        for (int i = 0, maxi = BowHerps.Length; i < maxi; i++)
        {
            BowHerps[i].hide();
        }
        for (int i = 0, maxi = SmithHerps.Length; i < maxi; i++)
        {
            SmithHerps[i].show();
        }

        TinyData.RemoveInvalidEquippedItems();
        Recalculate();
    }

    /// <summary>
    /// Does nothing during the Say Hi tutorial; otherwise opens the mode IsBowActive names and
    /// updates the side button.
    /// </summary>
    public void ShowSelectedGUI()
    {
        if (TutorialManager.Tutorial_Smith_Say_Hi)
        {
            return;
        }

        if (IsBowActive)
        {
            ShowBowGUI();
        }
        else
        {
            ShowSmithGUI();
        }

        RefreshSidePanel();
    }

    /// <summary>
    /// The main menu herp is hidden while bows are shown and shown again for the smith panel.
    /// </summary>
    public void SwitchGUI()
    {
        IsBowActive = !IsBowActive;

        if(IsBowActive)
        {
            MenuGUI.Instance.MenuHerp.hide();
        }
        else
        {
            MenuGUI.Instance.MenuHerp.show();
        }

        ShowSelectedGUI();
    }

    private void SetupBows()
    {
        // Five bows per setting: with setting 1, BowItems[0] shows bow 5, BowItems[1] bow 6, and
        // so on.
        SelectedBow = TinyData.Instance.SelectedSetting * 5;

        for (int i = 0, maxi = BowItems.Length; i < maxi; i++)
        {
            BowItems[i].Setup(i + TinyData.Instance.SelectedSetting * 5);
        }

        RefreshBowsGUI();
    }

    internal void RefreshBowsGUI()
    {
        for (int i = 0, maxi = BowItems.Length; i < maxi; i++)
        {
            BowItems[i].Refresh();
        }
        BowInformation.Refresh();
    }

    public void OnRefillAll()
    {
        // Redraws only when the refill reports success.
        if (CommonButtonActions.OnTryToRefill())
        {
            Recalculate();
        }
    }

    #endregion


    [HierarchyResolve] public GameObject SurpriseBox;

    public Transform StoreLimitPanel;

    /// <summary>
    /// Token of the reward animation step currently running. Each step replaces it, so OnDisable
    /// cancels whichever one is active.
    /// </summary>
    ActionManagment.JobCancellationToken RewardToken;
    /// <summary>
    /// Counter range of the running reward: store limit values for a storage reward, or arrows
    /// added so far and in total for an arrow reward.
    /// </summary>
    int startCount, endCount;

    public Color DefaultArrowBackgroundColor;
    public Color RefillArrowBackgroundColor;

    int addedCount;

    /// <summary>
    /// Set while a reward's effect has not yet been written to TinyData, so OnDisable can apply it
    /// at once.
    /// </summary>
    bool storageRewardPending;
    bool arrowRewardPending;

    /// <summary>
    /// The box is hidden first, and both popup callbacks hide it again.
    /// </summary>
    public void OnSurpriseBoxClick()
    {
        HideRewardBox();
        Common.RewardPopup(chestToShow, HideRewardBox, HideRewardBox);
    }

    public void ShowRewardBox()
    {
        SurpriseBox.SetActive(true);
    }

    public void HideRewardBox()
    {
        SurpriseBox.SetActive(false);
    }

    /// <summary>
    /// Cancels the running animation and completes any pending reward, so a reward interrupted by
    /// leaving the menu is still applied. With a 10-arrow reward and 4 already added, the remaining
    /// 6 are added in one step.
    /// </summary>
    public override void OnDisable()
    {
        RewardToken.Cancel();

        if (storageRewardPending)
        {
            storageRewardPending = false;
            TinyData.Instance.SmithLevel += RewardGUI.CurrentReward.BaseAmount;
            TinyData.Save(false);
            StoreLimitPanel.localScale = Vector3.one;
        }

        if (arrowRewardPending)
        {
            arrowRewardPending = false;
            TinyData.Instance.Arrows[RewardGUI.CurrentReward.AdditionalField].Quantity += endCount - startCount;
            startCount = endCount;
            OnRefillEnd();
        }
    }

    /// <summary>
    /// Percentage 0 gives scale 1 and percentage 1 gives rewardEndScale; StoreLimitPanelScaleDown
    /// runs the same lerp in reverse.
    /// </summary>
    public void StoreLimitPanelScaleUp(float percentage)
    {
        StoreLimitPanel.localScale = Vector3.Lerp(Vector3.one, new Vector3(rewardEndScale, rewardEndScale, rewardEndScale), percentage);
    }
    public void StoreLimitPanelScaleDown(float percentage)
    {
        StoreLimitPanel.localScale = Vector3.Lerp(new Vector3(rewardEndScale, rewardEndScale, rewardEndScale), Vector3.one, percentage);
    }

    /// <summary>
    /// First step of the storage reward chain: scale the store limit panel up, then
    /// StartStorageRewardAnimation counts the limit up for one second, then StorageUpgradeRewardEnd
    /// applies the reward and scales the panel back down.
    /// </summary>
    public void ShowStorageRewardAnimation()
    {
        RewardGUI.Instance.OnRewardAnimationFinished();
        storageRewardPending = true;
        RewardToken = ActionManager.CancelableAction(StoreLimitPanelScaleUpAction, StartStorageRewardAnimationAction, this, scaleDuration);
    }

    string leftSide;

    void StartStorageRewardAnimation()
    {
        // The left side is captured once, so only the limit changes during the count-up.
        leftSide = Smith.ArrowsQuantityWithPoduction.ToStringFast() + "/";
        startCount = Smith.MaxQuantityBasedOnLevel;
        // The shown range runs from the current limit to that limit plus RewardInt, for example
        // 100 to 150 for a reward of 50.
        endCount = Smith.MaxQuantityBasedOnLevel + RewardGUI.CurrentReward.RewardInt;

        RewardToken = ActionManager.CancelableAction(StorageUpgradeRewardAction, StorageUpgradeRewardEndAction, this, 1.0f);
    }

    public void StorageUpgradeReward(float percentage)
    {
        // Rewrites only the right side of the store limit text, moving from startCount toward
        // endCount as percentage grows.
        StoreLimitQuantity.text = leftSide + MathfHelper.Lerp(startCount, endCount, percentage);
    }

    public void StorageUpgradeRewardEnd()
    {
        // The reward reaches SmithLevel only here, adding BaseAmount, and is saved; Recalculate
        // then replaces the animated text with the real limit.
        storageRewardPending = false;
        TinyData.Instance.SmithLevel += RewardGUI.CurrentReward.BaseAmount;
        TinyData.Save(false);
        Recalculate();
        RewardToken = ActionManager.CancelableAction(StoreLimitPanelScaleDownAction, this, scaleDuration);
    }

    /// <summary>
    /// Adds RewardInt arrows of type AdditionalField, one per repeat every 0.02 seconds. A reward
    /// of 50 takes 50 repeats, about one second, and TinyData is saved only at the end.
    /// </summary>
    public void StartRandomArrowRewardAnimation()
    {
        RewardGUI.Instance.OnRewardAnimationFinished();

        startCount = 0;
        endCount = RewardGUI.CurrentReward.RewardInt;

        arrowRewardPending = true;
        RewardToken = ActionManager.CancelableRepeatAction(OnRefillAction, this, 0.02f);
    }

    /// <summary>
    /// Same static-delegate pattern as the storage actions, for the repeating refill step.
    /// </summary>
    public static System.Action<object> OnRefillAction = (o) => ((SmithGUI)o).OnRefill();

    public void OnRefill()
    {
        TinyData.Instance.Arrows[RewardGUI.CurrentReward.AdditionalField].Quantity++;
        startCount++;
        Recalculate();

        // The quantity background of the rewarded arrow stays in the refill color until
        // OnRefillEnd restores the default.
        ArrowItems[RewardGUI.CurrentReward.AdditionalField].QuantityBackground.color = RefillArrowBackgroundColor;

        // When the counter reaches the total, the repeat is cancelled, the color restored and the
        // arrows saved.
        if (startCount == endCount)
        {
            RewardToken.Cancel();
            arrowRewardPending = false;
            OnRefillEnd();
        }
    }

    public void OnRefillEnd()
    {
        ArrowItems[RewardGUI.CurrentReward.AdditionalField].QuantityBackground.color = DefaultArrowBackgroundColor;
        TinyData.Save(false);
    }
}
