/*
 * Detail panel for the bow selected in SmithGUI. Refresh looks up that index in the player's
 * BowList and in the BowInfos table, then fills in the stats. For unbought bows it also shows the
 * level and gold requirements, with tick or cross sprites and green or red text. Buy passes the
 * purchase to Store, and on success the bow is marked bought, equipped within its group and saved;
 * the smith list is then refreshed, and an achievement is reported once every bow is owned.
 * Refresh must run before Buy, since Buy uses the fields Refresh cached.
 */
using ProtoBuf;
using UnityEngine;
using UnityEngine.UI;

public class BowInformationGUI : MonoBehaviour
{
    public UIGrayscaleImage BowImage;
    public GameObject LockImage;
    public Text ArrowName;
    public Text ArrowSpeedInfo;
    public Text NormalArrowInfo;
    public Text SpecialSlotInfo;
    public Text SpecialArrowInfo;
    public GameObject RequirementPanel;
    public GameObject BuyButton;
    public GameObject RequireToUnlockText;
    public Image LevelFulfillment;
    public Text LevelRequirementText;
    public Text CurrentLevelInImageText;
    public Text CurrentLevelText;
    public Image PriceFulfillment;
    public Text PriceRequirementText;
    public Text CurrentMoneyText;

    /// <summary>
    /// Bows come in groups of five: indices 0–4 are group 0, 5–9 are group 1, and so on. For
    /// example, index 7 is in group 1.
    /// </summary>
    int currentSetting { get { return currentBowIndex / 5; } }
    int currentBowIndex;
    Bow currentBow;
    BowInfo currentBowInfo;

    public Sprite Tick;
    public Sprite X;

    public void Refresh()
    {
        currentBowIndex = SmithGUI.Instance.SelectedBow;

        currentBow = TinyData.Instance.BowList[currentBowIndex];
        
        currentBowInfo = Bows.Instance.BowInfos[currentBowIndex];

        BowImage.sprite = currentBowInfo.SpriteRef.Sprite;
        
        BowImage.IsGray = !currentBow.Bought;
        
        LockImage.SetActive(!currentBow.Bought);
        ArrowName.text = currentBowInfo.Name.Value;
        ArrowSpeedInfo.text = currentBowInfo.ForceText.Value;
        NormalArrowInfo.text = currentBowInfo.NormalArrowQuantity.ToStringFast();
        SpecialSlotInfo.text = currentBowInfo.SlotCount.ToStringFast();
        SpecialArrowInfo.text = currentBowInfo.SpecialArrowQuantity.ToStringFast();
        
        if (currentBow.Bought)
        {
            RequirementPanel.SetActive(false);
        }
        else
        {
            RequirementPanel.SetActive(true);
            // An unbought bow shows either the buy button or the unlock hint, never both.
            BuyButton.SetActive(currentBowInfo.CanBeBought);
            RequireToUnlockText.SetActive(!currentBowInfo.CanBeBought);
            LevelFulfillment.sprite = currentBowInfo.HasEnoughXP ? Tick : X;
            LevelRequirementText.text = currentBowInfo.LevelRequirementString;
            CurrentLevelInImageText.text = TinyData.CurrentLevelString;
            CurrentLevelText.text = TinyData.CurrentLevelString;
            CurrentLevelText.color = currentBowInfo.HasEnoughXP ? Color.green : Color.red;
            PriceFulfillment.sprite = currentBowInfo.HasEnoughGold ? Tick : X;
            PriceRequirementText.text = currentBowInfo.PriceInt.ToStringFast();
            CurrentMoneyText.text = TinyData.Instance.Gold.ToStringFast();
            CurrentMoneyText.color = currentBowInfo.HasEnoughGold ? Color.green : Color.red;
        }
    }

    public void Buy()
    {
        Store.TryPurchase(currentBowInfo, OnBuySuccess);
    }

    public void OnBuySuccess()
    {
        currentBow.Bought = true;

        // Equips the new bow and unequips the other four in its group, so each group keeps exactly
        // one equipped bow. For example, buying index 7 loops over 5–9 and sets only 7 as
        // equipped.
        for (int i = currentSetting * 5; i < (currentSetting + 1) * 5; i++)
        {
            TinyData.Instance.BowList[i].Equipped = i == currentBowIndex;
        }

        TinyData.Save();
        SmithGUI.Instance.RefreshBowsGUI();

        bool AllBowBought = true;
        // Combines Bought across the whole list with AND, so a single unbought bow makes the
        // result false.
        for (int i = 0; i < TinyData.Instance.BowList.Length; i++)
        {
            AllBowBought &= TinyData.Instance.BowList[i].Bought;
        }

        if (AllBowBought)
        {
            DailyMissionManager.Consume(AchievementCategoryType.Buy_All_Weapon, 1);
        }
    }
}
