/*
 * Drives the in-game HUD: arrow slots with counts, buy icons and selection frames, the danger-zone
 * pulse and warning, the two special-ability slots, and a reward chest that flies into place. Slot
 * presses either select an arrow or open the purchase dialog, which pauses time and blurs the
 * screen until OnDissmissDialog undoes both. A chest is spawned by projecting a world point to the
 * viewport and lerping its anchors toward the reward position saved at init.
 */
using UnityEngine;
using System;
using ActionManagment;
using RalroRo.Attributes;

public class IngameGUI : RalroRoSingleton<IngameGUI> {
	/// <summary>
	/// With a factor of 2 the chest reaches full size halfway through its flight.
	/// </summary>
	public const float ScaleSpeedUpFactor = 2;

	public JobCancellationToken LerpChestToken;
	private Vector2 startChestPosition;
	private Vector2 endChestPosition;
	// Arrow stuff
	public UnityEngine.UI.Image[] ArrowSprites;
	public UnityEngine.UI.Image[] ArrowSpritesSelection;
	
	public UnityEngine.UI.Text[] ArrowQuantities;
	
	public GameObject[] ArrowQuantityBackgrounds;
	
	[HierarchyResolve(FilterType = HierarchyFilterTypeEnum.Deep,Pattern = "Special_Slot_Quantity_Background")]
	public UnityEngine.UI.Image[] ArrowQuantityBackgroundImages;
	
	public UnityEngine.UI.Button[] ArrowButtons;
	
	public UIPulsing[] ArrowPulseScripts;
	
	public GameObject[] BuyIcons;
	
	public SpecialSlotItemGUI TarAbility;
	
	public SpecialSlotItemGUI SpecialAbility;
	// Danger zone stuff
	public UIAlphaPulsing Pulsing;

	public GameObject WarningText;

	[HierarchyResolve]
	public GameObject IngameReward;
	[HierarchyResolve(FilterType = HierarchyFilterTypeEnum.Deep,Pattern = "IngameReward")]
	public RectTransform IngameRewardRT;
	[HierarchyResolve(FilterType = HierarchyFilterTypeEnum.Deep,Pattern = "IngameReward")]
	public Transform IngameRewardT;
	
	[HierarchyResolve]
	public UnityEngine.UI.Image IngameRewardImage;
	[HierarchyResolve(FilterType = HierarchyFilterTypeEnum.Deep,Pattern = "IngameRewardImage")]
	public UIPulsing IngameRewardPulse;
	
	private Vector2 currentChestPosition = Vector2.zero;
	private Vector2 DefaultRewardPosition;
	
	public Color BackgroundColorRefill;
	public Color BackgroundColorDefault;
	
	public float ChestLerpDuration;
	
	/// <summary>
	/// Static delegate passed to ActionManager together with the instance; it casts its object
	/// argument back to IngameGUI.
	/// </summary>
	public static Action<object, float> LerpChestAction = (o, f) => {
		((IngameGUI)o).LerpChest(f);
	};
	
	public void LerpChest(float percentage) {
		// SmoothStep eases both axes, and the percentage is expected to run from 0 to 1.
		currentChestPosition.x = Mathf.SmoothStep(startChestPosition.x, endChestPosition.x, percentage);
		currentChestPosition.y = Mathf.SmoothStep(startChestPosition.y, endChestPosition.y, percentage);
		// For example, a percentage of 0.25 gives scale 0.5, and 0.5 or more gives 1.
		var chestScale = Mathf.Clamp01(percentage * ScaleSpeedUpFactor);
		IngameRewardT.localScale = new Vector2(chestScale, chestScale);
		// Min and max anchors are set to the same point, which pins the chest at a normalized
		// canvas position that matches viewport space.
		IngameRewardRT.anchorMin = currentChestPosition;
		IngameRewardRT.anchorMax = currentChestPosition;
	}
	
	public void StartLerpChest(Vector2 start, Vector2 end, float duration) {
		startChestPosition = start;
		endChestPosition = end;
		// The token is kept so OnDisable can stop the lerp.
		LerpChestToken = ActionManager.CancelableAction(LerpChestAction, this, duration);
	}
	
	public void OnDisable() {
		LerpChestToken.Cancel();
	}
	
	public override void OnSingletonInitComplete () {
		base.OnSingletonInitComplete ();
		for(int i = 0, l = ArrowButtons.Length;i<l;i++) {
			// Each lambda captures its own copy of the index, so every button opens its own slot.
			var index = i;
			// Clearing listeners first keeps a repeated init from stacking several handlers on one
			// button.
			ArrowButtons[i].onClick.RemoveAllListeners();
			ArrowButtons[i].onClick.AddListener(()=>RalroRoSingleton<IngameGUI>.Instance.OnSlotPressed(index));
		}
		// Read before any lerp moves the anchors; it is the end point that SpawnChest flies
		// toward.
		DefaultRewardPosition = IngameRewardRT.anchorMax;
	}
	public void OnQuantityChanged(int index) {
		var arrow = GameControl.GameArrows[index];
		var CurrentQuantity = arrow.CurrentQuantity;
		
		// With an empty slot the count background is hidden and the buy icon shown.
		if(CurrentQuantity == 0) {
			ArrowQuantities[index].text = CurrentQuantity.ToStringFast();
			ArrowQuantityBackgrounds[index].SetActive(false);
			BuyIcons[index].SetActive(true);
		}else {
			ArrowQuantities[index].text = CurrentQuantity.ToStringFast();
			// The count background shows only for quantities of 9999 or fewer.
			ArrowQuantityBackgrounds[index].SetActive(arrow.Quantity <= 9999);
			BuyIcons[index].SetActive(false);
		}
		// Only slot 0 drives the danger-zone display.
		if(index == 0) {
			HandleDangerZone(arrow);
		}
	}
	
	public void HandleDangerZone (GameArrow arrow) {
		if(arrow.IsInDangerZone) {
			Pulsing.enabled = true;
			// The warning appears only when in the danger zone and slot 0 is empty.
			if(arrow.CurrentQuantity == 0 && !WarningText.activeInHierarchy) {
				WarningText.SetActive(true);
			}
		}else {
			Pulsing.enabled = false;
			// Turning the pulse off leaves its last alpha, so the alpha is reset to 0 as well.
			Pulsing.SetAlpha(0f);
			if(WarningText.activeInHierarchy) {
				WarningText.SetActive(false);
			}
		}
	}

	void OnEnable () {
		// Skips the check until arrows exist, since slot 0 is read below.
		if(GameControl.GameArrows == null ||GameControl.GameArrows.Count == 0) {
			return;
		}
		if(!GameControl.GameArrows[0].IsInDangerZone) {
			Pulsing.SetAlpha(0f);
		}
	}
	
	public static void InitSlot(int index, GameArrow arrow, bool pulse, int shift) {
		RalroRoSingleton<IngameGUI>.Instance.ArrowSpritesSelection[index].gameObject.SetActive(true);
		// Shift is the number of UI slots minus the number of arrows; with 4 slots and 3 arrows,
		// slot 0's frame moves to slot 1's position. index plus shift must be a valid slot.
		if(shift > 0) {
			RalroRoSingleton<IngameGUI>.Instance.ArrowSpritesSelection[index].GetComponent<RectTransform>().position =RalroRoSingleton<IngameGUI>.Instance.ArrowSpritesSelection[index + shift].GetComponent<RectTransform>().position;
		}
		if(index == 0) {
			RalroRoSingleton<IngameGUI>.Instance.HandleDangerZone(arrow);
		}
		RalroRoSingleton<IngameGUI>.Instance.ArrowSprites[index].gameObject.SetActive(true);
		RalroRoSingleton<IngameGUI>.Instance.ArrowPulseScripts[index].enabled = pulse;
		RalroRoSingleton<IngameGUI>.Instance.ArrowSprites[index].sprite = Arrows.ImageFromType(arrow.Type);
		RalroRoSingleton<IngameGUI>.Instance.BuyIcons[index].SetActive(false);
		if(arrow.Quantity > 9999) {
			RalroRoSingleton<IngameGUI>.Instance.ArrowQuantityBackgrounds[index].SetActive(false);
		}else {
			RalroRoSingleton<IngameGUI>.Instance.ArrowQuantityBackgrounds[index].SetActive(true);
			RalroRoSingleton<IngameGUI>.Instance.ArrowQuantities[index].text = arrow.Quantity.ToString();
		}
		// Runs last, so the final text shows CurrentQuantity and the buy-icon state follows it.
		RalroRoSingleton<IngameGUI>.Instance.OnQuantityChanged(index);
	}

	public void OnSelectedSlotChanged(int selected) {
		for(int i=0,l=ArrowSpritesSelection.Length;i<l;i++) {
			ArrowSpritesSelection[i].color = Color.white.SetAlpha(0f);
		}
		// A value of -1 leaves every frame transparent.
		if(selected > -1) {
			ArrowSpritesSelection[selected].color = Color.white;
		}
	}
	public void OnSlotPressed(int i) {
		// A slot with stock is selected; an empty one opens the restock purchase instead.
		if(GameControl.GameArrows[i].CurrentQuantity > 0) {
			GameControl.SlotSelected = i;
		}else {
			MenuStatGUI.ShowRight();
			MenuStatGUI.HideLeft();
			
			ShowArrowPurchase(i);
		}
	}
	
	public void ShowArrowPurchase(int i) {
		var arrow = GameControl.GameArrows[i];
		// Time is paused here and given back by OnDissmissDialog, whether the player buys or
		// cancels.
		GameControl.PauseTime(0f);

		PostEffectManager.Instance.StartBlur();
		PurchaseGUI.Instance.Initialize();
		PurchaseGUI.Instance.SetImageSprite(arrow.ImageSprite);
		PurchaseGUI.Instance.SetPrice(arrow.PriceForMaxQuantity);
		PurchaseGUI.Instance.SetPriceSprite(Images.Instance.UIGem);
		PurchaseGUI.Instance.SetDescription(LanguageManager.GetFormat ("purchase_arrow_restock", arrow.MaxQuantityByCurrentBow, arrow.Info.Name));
		PurchaseGUI.Instance.CancelAction = OnCancel;
		PurchaseGUI.Instance.BuyAction = () => OnBuyArrow(i);
		PurchaseGUI.Instance.Draw();
	}
	
	public void OnBuyArrow(int index) {
		var arrow = GameControl.GameArrows[index];
		// The second callback sets CanClose to false; OnDissmissDialog sets it back to true.
		Store.TryPurchase(arrow, () => OnPurchaseFinish(index), () => PurchaseGUI.Instance.CanClose = false);
	}
	
	public void OnPurchaseFinish(int index) {
		OnQuantityChanged(index);
		OnDissmissDialog();
		// Selected after the dialog closes, when the slot has stock again.
		GameControl.SlotSelected = index;
	}
	
	public void OnCancel() {
		OnDissmissDialog();
	}

	public void OnDissmissDialog() {
		MenuStatGUI.HideRight();
		// Restores time with 0.2, the value this class passes to RestoreTime.
		GameControl.RestoreTime(0.2f);
		PurchaseGUI.Instance.CanClose = true;
		PostEffectManager.Instance.EndBlur();
	}
	
	internal static void MapArrows(bool pulse = false, bool needFinger = false) {

		// Offset between the UI slot count and the arrow count; see InitSlot.
		var offset = RalroRoSingleton<IngameGUI>.Instance.ArrowSprites.Length - GameControl.GameArrows.Count;
		for(int i=0,l=GameControl.GameArrows.Count;i<l;i++) {
			InitSlot(i,GameControl.GameArrows[i], pulse, offset);
		}
		
	}
	
	internal static void MapSpecialAbilities() {
		MapTowerAbility();
		MapNonTowerAbility();
	}
	
	public static void MapNonTowerAbility() {
		// The flag on GameControl makes SetUp run only once per GameControl instance.
		if(!BaseSingleton<GameControl>.Instance.NonTowerAbilityInitialized) {
			BaseSingleton<GameControl>.Instance.NonTowerAbilityInitialized = true;
			RalroRoSingleton<IngameGUI>.Instance.SpecialAbility.SetUp(Shooters.Instance.ShooterInfos[TinyData.Instance.SelectedSetting], false,
				GameControl.SpecialAbility, () => true);
		}
	}
	
	public void SpawnChest(Vector3 position) {
		// Raises the projected point one unit above the given position.
		position.y++;
		ShowReward();
		StartLerpChest(RalroRoSingleton<GameCamera>.Instance.Camera.WorldToViewportPoint(position), DefaultRewardPosition, ChestLerpDuration);
	}
	
	public static void MapTowerAbility() {
		if(!BaseSingleton<GameControl>.Instance.TowerAbilityInitialized) {
			BaseSingleton<GameControl>.Instance.TowerAbilityInitialized = true;
			RalroRoSingleton<IngameGUI>.Instance.TarAbility.SetUp(Shooters.Instance.TarAbilities[TinyData.Instance.SelectedSetting], true,
				GameControl.TarAbility, () => BaseSingleton<GameControl>.Instance.CurrentSpecialAbility != GameControl.SpecialAbilityEnum.Tar);
		}
	}
	
	public void ShowReward() {
		// Starting at scale zero lets LerpChest grow the chest from nothing.
		IngameRewardRT.transform.localScale = Vector2.zero;
		IngameReward.SetActive(true);
	}
	
	public void OnRewardButton() {
		HideReward();
		GameControl.RewardPopup();
	}
	
	public void HideReward() {
		IngameReward.SetActive(false);
	}
	
	public void ShowRewardAnimation() {
		// Tower cooldown refill rewards refill the tar slot; any other reward type refills the
		// special ability.
		if(RewardGUI.CurrentReward.RewardType == CurrencyType.TowerCDRefill) {
			TarAbility.Refill();
		}else {
			SpecialAbility.Refill();
		}
	}
	
	public void SwitchToNormalMode(int i) {
		ArrowQuantityBackgroundImages[i].color = BackgroundColorDefault;
	}
	
	public void SwitchToRefillMode(int i) {
		ArrowQuantityBackgroundImages[i].color = BackgroundColorRefill;
	}
}
