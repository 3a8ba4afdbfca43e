/*
 * Chest reward popup. Show keeps the reward in static fields and prepares it. A chest of type
 * Rewarded first offers a rewarded ad and switches to the claim state only when the ad succeeds;
 * other chest types open directly in the claim state. Claiming passes the reward to
 * Store.OnPurchaseComplete and plays the animation for its currency type. onSuccess runs only
 * through OnRewardAnimationFinished, and onFail runs when the ad fails or a rewarded chest is
 * closed before it can be claimed. Hide scales the popup to zero and reports rewarded chests back
 * to TinyData.
 */
using UnityEngine;
using UnityEngine.UI;

[RalroRo.Attributes.RalroRoSingleton(LoadFromPrefab = true, PrefabName = "GUI/Menu/RewardGUI")]
public class RewardGUI : RalroRoSingleton<RewardGUI>
{
    public int CanvasLayer = 75;
    [HierarchyResolve] public Text FlagText;

    [HierarchyResolve] public Text MiddleText;
    [HierarchyResolve] public Text BottomText;

    [HierarchyResolve] public Text ContentText;

    [HierarchyResolve] public Text ButtonText;

    [HierarchyResolve] public Image Image;
    [HierarchyResolve(Pattern = "Image", FilterType = HierarchyFilterTypeEnum.Contains)] public RectTransform ImageRT;
    /// <summary>
    /// Indexed by the reward index passed to Show, so it needs an entry for every index used.
    /// </summary>
    public Vector3[] ImagePositions;

    public GameObject CloseButton;

    /// <summary>
    /// True once pressing a button should grant the reward rather than offer the ad.
    /// </summary>
    bool claimState;
    System.Action onSuccess, onFail;

    public Canvas DefaultCanvas;
    Canvas CurrentCanvas;
    Vector2 oldImagePosition;

    /// <summary>
    /// Static, so these values persist after the popup is hidden until the next Show overwrites
    /// them.
    /// </summary>
    public static RewardItem CurrentReward;
    private static bool isRewarded;
    static int RewardIndex;
    static bool isClaimed;

    void RefreshGUIBasedOnReward()
    {
        Image.sprite = CurrentReward.RewardSprite;
        Image.rectTransform.anchoredPosition3D = ImagePositions[RewardIndex];
        MiddleText.text = CurrentReward.MiddleText.Value;
        // The reward's bottom text is a format string whose {0} receives RewardInt.
        BottomText.text = string.Format(CurrentReward.BottomText.Value, CurrentReward.RewardInt);
    }

    public override void OnSingletonInitComplete()
    {
        base.OnSingletonInitComplete();

        CurrentCanvas = DefaultCanvas;

        if (CurrentCanvas == null)
        {
            CurrentCanvas = ScreenSpaceCanvas.Get(CanvasLayer);
        }

        cachedTransform.SetParent(CurrentCanvas.transform, false);
        oldImagePosition = ImageRT.anchoredPosition;
    }

    public void Show(ChestTypeEnum type, RewardItem item, int index, System.Action success, System.Action fail)
	{
        // Undoes the zero scale that Hide applies.
        this.cachedTransform.localScale = Vector3.one;
        isRewarded = type == ChestTypeEnum.Rewarded;
        item.ChestType = type;
        isClaimed = false;
        RewardIndex = index;
        CurrentReward = item;

        CurrentReward.Prepare(isRewarded);

		onSuccess = success;
		onFail = fail;
        claimState = !isRewarded;

        FlagText.text = LanguageManagerGenerated.get_reward_header;
        RefreshGUIBasedOnReward();

        ButtonText.text = LanguageManagerGenerated.get_watch;
        ContentText.text = LanguageManagerGenerated.get_reward_description;

        if (!isRewarded)
        {
            SwitchToClaimState();
        }
    }

    public void OnCloseButton()
    {
        // Closing in the claim state still grants the reward; closing before that counts as a
        // failure.
        if (claimState)
        {
            StartClaimAction();
        }
        else
        {
            if (onFail != null)
                onFail();
        }

        Hide();
    }

    public void OnMiddleButton()
    {
        if (claimState)
        {
            StartClaimAction();
            Hide();
        }
        else
        {
            // After a successful ad the popup stays open so the reward can be claimed. On failure
            // onFail runs and the popup hides.
            TinyAds.ShowRewardedAds((success) => {
                if (success)
                {
                    SwitchToClaimState();
                }
				else
				{
					if (onFail != null)
						onFail();

	                Hide();
				}
            });
        }
    }

    void SwitchToClaimState()
    {
        ButtonText.text = LanguageManagerGenerated.get_claim;
        ContentText.text = LanguageManagerGenerated.get_reward_claim;
        // Rewarded chests keep the normal header; other chests get the claim header.
        FlagText.text = isRewarded ? LanguageManagerGenerated.get_reward_header : LanguageManagerGenerated.get_reward_header_claim;
        claimState = true;

        if (CurrentReward.RewardType == CurrencyType.RandomArrow)
        {
            ShowExtraContent();
        }
    }

    void StartClaimAction()
    {   
        // Set before the reward is granted, so that Hide reports the chest as claimed.
        isClaimed = true;

        Store.OnPurchaseComplete(CurrentReward, null, true);

        // SpeedUp has no animation and finishes at once. Types not listed here play nothing and do
        // not reach onSuccess from this method.
        switch (CurrentReward.RewardType)
        {
            case CurrencyType.Gold:
            case CurrencyType.Gem:
            case CurrencyType.XP:
                MenuStatGUI.Instance.ShowRewardAnimation(CurrentReward.RewardType, CurrentReward.RewardInt, true);
                break;

            case CurrencyType.TowerCDRefill:
            case CurrencyType.NonTowerCDRefill:
                IngameGUI.Instance.ShowRewardAnimation();
                break;

            case CurrencyType.HPRefill:
                Shooter.Instance.ShowRewardAnimation();
                break;

            case CurrencyType.IngameArrowRefill:
                GameControl.Instance.ShowRewardAnimation();
                break;

            case CurrencyType.Storage:
                SmithGUI.Instance.ShowStorageRewardAnimation();
                break;

            case CurrencyType.SpeedUp:
                OnRewardAnimationFinished();
                break;

            case CurrencyType.RandomArrow:
                SmithGUI.Instance.StartRandomArrowRewardAnimation();
            break;

        }
    }

    public void OnRewardAnimationFinished()
    {
        if (onSuccess != null)
            onSuccess();
    }

    void ShowExtraContent()
    {
        // For random arrows, AdditionalField indexes TinyData.Instance.Arrows to pick the picture,
        // and the bottom text switches to the amount format.
        Image.sprite = TinyData.Instance.Arrows[CurrentReward.AdditionalField].ImageSprite;
        BottomText.text = string.Format(LanguageManagerGenerated.get_reward_amount, CurrentReward.RewardInt);
    }

    private void Hide()
    {
        this.cachedTransform.localScale = Vector3.zero;

        // Only rewarded chests whose index lies inside ChestPriorty are reported, together with
        // whether the reward was claimed.
        if (isRewarded && RewardIndex < TinyData.Instance.ChestPriorty.Count)
        {
            TinyData.Instance.NotifyChestCollect(RewardIndex, isClaimed);
        }
    }
}
