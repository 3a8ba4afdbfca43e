/*
 * Shows the menu's gold, premium, kill-count and level/XP readouts on two sliding side panels,
 * left and right, and plays count-up animations when a reward is granted. Static Show and Hide
 * entry points take a direction code (0 left, 1 right, 2 both), repaint every readout from
 * TinyData, move the singleton onto its canvas, then animate the HerpElement panels while tracking
 * LeftVisible, RightVisible and isTransitioning. A reward animation sets a negative fake offset
 * that hides the new amount, then lerps it back to zero through ActionManager steps chained on
 * OnRewardToken; XP uses the left panel, other currencies the right.
 */
using System;
using System.Collections;
using RalroRo.Attributes;
using RalroRo.Extensions;
using UnityEngine;
using UnityEngine.UI;
using ActionManagment;
using RalroRo.Helpers;

[RalroRoSingleton(LoadFromPrefab = true, PrefabName = "GUI/Menu/MenuStatGUI")]
public class MenuStatGUI : RalroRoSingleton<MenuStatGUI>
{
    public Canvas DefaultCanvas;
    private Canvas m_canvas;
    /// <summary>
    /// Resolved lazily and cached in m_canvas: DefaultCanvas is used if assigned, otherwise
    /// ScreenSpaceCanvas.Get(1000, false).
    /// </summary>
    protected Canvas GUICanvas {
        get {
            if (m_canvas == null && DefaultCanvas != null) {
                m_canvas = DefaultCanvas;
            }
            if (m_canvas == null) {
                m_canvas = ScreenSpaceCanvas.Get(1000, false);
            }
            return this.m_canvas;
        }
    }
    
    public Text GoldText;
    public Text PremiumText;
    public Text StatText;
    
    public Text LevelLevelText;
    public Text LevelNumberText;
    public Text LevelMaxNumberText;
    public Image LevelPercentage;
    
    public HerpElement[] LeftHerps;
    public HerpElement[] RightHerps;
    private bool LeftVisible;
    public Button[] LeftButtons;
    public TinyButtonAnimator[] LeftAnimators;
    
    private bool RightVisible;
    public Button[] RightButtons;
    public TinyButtonAnimator[] RightAnimators;

    private bool isTransitioning;

    /// <summary>
    /// Each fake value is added to the real TinyData value when painting, so a readout can lag the
    /// stored number during a reward animation; setting one repaints its readout at once.
    /// </summary>
    private int fakeGold;
    public int FakeGold {
        get { return fakeGold; }
        set { fakeGold = value; RepaintGold(TinyData.Instance.Gold); }
    }
    
    private int fakePremium;
    public int FakePremium {
        get { return fakePremium; }
        set { fakePremium = value; RepaintPremium(TinyData.Instance.Premium); }
    }
    private int fakeKillCount;
    public int FakeKillCount {
        get { return fakeKillCount; }
        set { fakeKillCount = value; RepaintStat(); }
    }
    private int fakeXP;
    public int FakeXP {
        get { return fakeXP; }
        set { fakeXP = value; RepaintLevel(); }
    }

    /// <summary>
    /// Panels start hidden without animation and every visibility and transition flag is cleared,
    /// so the first Show animates them in.
    /// </summary>
    public override void OnSingletonInitComplete () {
        base.OnSingletonInitComplete();
        for (int i = 0, iMax = RalroRoSingleton<MenuStatGUI>.Instance.LeftHerps.Length; i < iMax; i++) {
            RalroRoSingleton<MenuStatGUI>.Instance.LeftHerps[i].forceHide();
        }
        for (int i = 0, iMax = RalroRoSingleton<MenuStatGUI>.Instance.RightHerps.Length; i < iMax; i++) {
            RalroRoSingleton<MenuStatGUI>.Instance.RightHerps[i].forceHide();
        }
        isTransitioning = false;
        LeftVisible = false;
        RightVisible = false;
    }

    /// <summary>
    /// Example: with 150 gold stored and fakeGold at -50 the text reads 100.
    /// </summary>
    public void RepaintGold (int gold) {
        GoldText.text = (gold + fakeGold).ToString();
    }
    
    public void RepaintPremium (int premium) {
        PremiumText.text = (premium + fakePremium).ToString();
    }

    /// <summary>
    /// Works in zero-based level indices, shown plus one, and the bar covers XP earned past
    /// TotalXPForLevel(level - 1). Suppose total XP with fakeXP is 250, LevelForXP returns 1,
    /// TotalXPForLevel(0) is 100 and XPForLevel(1) is 200: the text shows level 2, 150 of 200, and
    /// the fill is 0.75.
    /// </summary>
    public void RepaintLevel () {
        int level = TinyData.LevelForXP(TinyData.Instance.XP + fakeXP);
        LevelLevelText.text = (level + 1).ToStringFast();
        
        int levelCap = TinyData.XPForLevel(level);
        int xpForLevelCap = 0;
        // At level index 0 nothing is subtracted, so the bar counts from zero XP.
        if (level > 0) {
            xpForLevelCap = TinyData.TotalXPForLevel(level - 1);
        }
        
        int xp = (TinyData.Instance.XP + fakeXP) - xpForLevelCap;
        LevelNumberText.text = xp.ToString();
        LevelMaxNumberText.text = levelCap.ToString();

        LevelPercentage.fillAmount = (float)xp / levelCap;
    }

    /// <summary>
    /// Sums the EnemiesKilled entries over every stat of every completed level, then adds
    /// fakeKillCount.
    /// </summary>
    public void RepaintStat() {
        int totalStatCount = 0;
        for (int i = 0, iMax = TinyData.Instance.CompletedLevels.Count; i < iMax; i++) {
            for (int j = 0, jMax = TinyData.Instance.CompletedLevels[i].LevelStats.Count; j < jMax; j++) {
                totalStatCount += TinyData.Instance.CompletedLevels[i].LevelStats[j].EnemiesKilled.Count;
            }
        }

        StatText.text = (totalStatCount + fakeKillCount).ToString();
    }

    /// <summary>
    /// Ignored while this panel or the experience screen is mid-transition; otherwise both menu
    /// panels hide and the callback given to ExperienceGUI.Show brings them back.
    /// </summary>
    public void ShowExperience () {
        if (isTransitioning || RalroRoSingleton<ExperienceGUI>.Instance.IsTransitioning) {
            return;
        }
        Hide();
        MenuGUI.HideAll();
        RalroRoSingleton<ExperienceGUI>.Instance.Show(() => {
            Show();
            MenuGUI.ShowAll();
        });
    }

    /// <summary>
    /// Same pattern as ShowExperience, using StatGUI.
    /// </summary>
    public void ShowStatistic () {
        if (isTransitioning || RalroRoSingleton<StatGUI>.Instance.IsTransitioning) {
            return;
        }
        Hide();
        MenuGUI.HideAll();
        RalroRoSingleton<StatGUI>.Instance.Show(() => {
            Show();
            MenuGUI.ShowAll();
        });
    }

    public void ShowGold () {
        ShopGUI.ShowGold();
    }

    public void ShowGem () { 
        ShopGUI.ShowGem();
    }
    
    public static void ShowLeft () {
        Show(0);
    }
    
    public static void ShowRight () {
        Show(1);
    }

    /// <summary>
    /// Does nothing until tutorials 0 and 1 are both completed; then shows both sides.
    /// </summary>
    public static void Show (bool interactable = true) {
        if (!TinyData.IsTutorialCompleted(0) 
         || !TinyData.IsTutorialCompleted(1)) {
            return;
        }


        Show(2, interactable);
    }

    /// <summary>
    /// base.Start runs only while tutorial 0 or 1 is still incomplete.
    /// </summary>
    public override void Start () {
        if (!TinyData.IsTutorialCompleted(0) 
         || !TinyData.IsTutorialCompleted(1)) {
            base.Start();
        }
    }

    /// <summary>
    /// Readouts are repainted before the panels appear, so no stale values show. Only left panels
    /// get a CanvasGroup interactable flag here; buttons on both sides are set in ActivateGUI,
    /// after GUIActivator's end-of-frame wait.
    /// </summary>
    private static void Show (int direction, bool interactable = true) {
        RalroRoSingleton<MenuStatGUI>.Instance.RepaintGold(TinyData.Instance.Gold);
        RalroRoSingleton<MenuStatGUI>.Instance.RepaintPremium(TinyData.Instance.Premium);
        RalroRoSingleton<MenuStatGUI>.Instance.RepaintLevel();
        RalroRoSingleton<MenuStatGUI>.Instance.RepaintStat();
        
        if (direction == 0 || direction == 2) {
            for (int i = 0; i < RalroRoSingleton<MenuStatGUI>.Instance.LeftHerps.Length; i++) {
                RalroRoSingleton<MenuStatGUI>.Instance.LeftHerps[i].gameObject.CastOrGetOrAddComponent<CanvasGroup>().interactable = interactable;
            }
        }
        SetCanvas();
        RalroRoSingleton<MenuStatGUI>.Instance.StartCoroutine(GUIActivator(direction, interactable));
    }

    /// <summary>
    /// The callbacks passed to each panel's show mark that side visible and clear isTransitioning.
    /// </summary>
    private static IEnumerator GUIActivator (int direction, bool isInteractable = true) {
        yield return EnumeratorExtension.WaitForEndOfFrame;
        RalroRoSingleton<MenuStatGUI>.Instance.isTransitioning = true;
        RalroRoSingleton<MenuStatGUI>.Instance.ActivateGUI(direction, isInteractable);
        if (direction == 0 || direction == 2) {
            for (int i = 0, count = RalroRoSingleton<MenuStatGUI>.Instance.LeftHerps.Length; i < count; i++) {
                RalroRoSingleton<MenuStatGUI>.Instance.LeftHerps[i].show(() => { 
                    RalroRoSingleton<MenuStatGUI>.Instance.LeftVisible = true;
                    RalroRoSingleton<MenuStatGUI>.Instance.isTransitioning = false;
                });
            }
        }
        if (direction == 1 || direction == 2) {
            for (int i = 0, count = RalroRoSingleton<MenuStatGUI>.Instance.RightHerps.Length; i < count; i++) {
                RalroRoSingleton<MenuStatGUI>.Instance.RightHerps[i].show(() => { 
                    RalroRoSingleton<MenuStatGUI>.Instance.RightVisible = true; 
                    RalroRoSingleton<MenuStatGUI>.Instance.isTransitioning = false;
                });
            }
        }
    }

    /// <summary>
    /// Only indices 0 and 1 are touched, so each button and animator array needs at least two
    /// entries. An animator is toggled only when its button's interactability actually changes.
    /// </summary>
    public void ActivateGUI(int direction, bool isInteractable = true) {
        if (direction == 0 || direction == 2) {
            for (int i = 0; i < 2; i++) {
                if (LeftButtons[i].interactable != isInteractable) {
                    LeftButtons[i].interactable = isInteractable;
                    LeftAnimators[i].enabled = isInteractable;
                }
            }
        }
        if (direction == 1 || direction == 2) {
            for (int i = 0; i < 2; i++) {
                if (RightButtons[i].interactable != isInteractable) {
                    RightButtons[i].interactable = isInteractable;
                    RightAnimators[i].enabled = isInteractable;
                }
            }
        }
    }

    /// <summary>
    /// worldPositionStays is false, so local layout is kept when moving under the canvas.
    /// </summary>
    private static void SetCanvas () {
        RalroRoSingleton<MenuStatGUI>.Instance.cachedTransform.SetParent(RalroRoSingleton<MenuStatGUI>.Instance.GUICanvas.transform, false);
    }

    public static void HideLeft () {
        Hide(0);
    }

    public static void HideRight () {
        Hide(1);
    }

    public static void Hide () {
        Hide(2);
    }

    /// <summary>
    /// isTransitioning is set before the animations start; the callbacks passed to each panel's
    /// hide mark that side hidden and clear the flag.
    /// </summary>
    private static void Hide (int direction) {
        RalroRoSingleton<MenuStatGUI>.Instance.isTransitioning = true;
        if (direction == 0 || direction == 2) {
            for (int i = 0, iMax = RalroRoSingleton<MenuStatGUI>.Instance.LeftHerps.Length; i < iMax; i++) {
                RalroRoSingleton<MenuStatGUI>.Instance.LeftHerps[i].hide(() => {
                    RalroRoSingleton<MenuStatGUI>.Instance.LeftVisible = false;
                    RalroRoSingleton<MenuStatGUI>.Instance.isTransitioning = false;
                });
            }
        }
        if (direction == 1 || direction == 2) {
            for (int i = 0, iMax = RalroRoSingleton<MenuStatGUI>.Instance.RightHerps.Length; i < iMax; i++) {
                RalroRoSingleton<MenuStatGUI>.Instance.RightHerps[i].hide(() => {
                    RalroRoSingleton<MenuStatGUI>.Instance.RightVisible = false;
                    RalroRoSingleton<MenuStatGUI>.Instance.isTransitioning = false;
                });
            }
        }
    }
    
    /// <summary>
    /// Cancels whichever reward step is pending, since OnRewardToken holds the last one scheduled.
    /// </summary>
    public void OnDisable() {
        OnRewardToken.Cancel();
    }
    
    /// <summary>
    /// Static state for the reward being animated; needHide records whether the panel was opened
    /// just for it.
    /// </summary>
    static CurrencyType AnimationCurrencyType;
    static int AnimationAmount;
    static bool IsFromRewardGUI;
    private bool needHide;
    
    public void ShowRewardAnimation(CurrencyType type, int amount, bool isFromRewardGUI) {
        // Runs OnRewardAnimation at full progress with the previous type and amount before they
        // are replaced, so an interrupted animation's readout is settled first.
        OnRewardToken.Cancel();
        OnRewardAnimation(1f);
        AnimationCurrencyType = type;
        AnimationAmount = amount;
        IsFromRewardGUI = isFromRewardGUI;
        
        // Example: a 50 gold reward sets FakeGold to -50, so the readout shows the stored total
        // minus 50 until the count-up brings it back.
        int toAdd = -AnimationAmount;
        switch (AnimationCurrencyType) {
            case CurrencyType.Gem:
                FakePremium = toAdd;
                break;
            case CurrencyType.Gold:
                FakeGold = toAdd;
                break;
            case CurrencyType.XP:
                FakeXP = toAdd;
                break;
        }
        
        // A hidden panel is opened non-interactable for the animation.
        if (AnimationCurrencyType == CurrencyType.XP) {
            needHide = !LeftVisible;
            if (!LeftVisible) {
                Show(0, interactable: false);
            }
        }
        else {
            needHide = !RightVisible;
            if (!RightVisible) {
                Show(1, interactable: false);
            }            
        }
        
        
        // When the panel had to be opened, counting starts after a delay of 1 so the panel can
        // slide in first.
        if (needHide) {
            DelayedRewardAnimation();
        }
        else {
            StartRewardAnimation();
        }

    }

    /// <summary>
    /// Static delegates take the instance as their object argument, so scheduling a step creates no
    /// new closure.
    /// </summary>
    public static Action<object> DelayedRewardAnimationAction = new Action<object>((object o) => {
        ((MenuStatGUI)o).StartRewardAnimation();
    });

    public static Action<object> DelayedRewardCallbackAction = new Action<object>((object o) => {
        ((MenuStatGUI)o).RewardCallback();
    });

    public static Action<object, float> OnRewardAnimationAction = new Action<object, float>((object o, float f) => {
        ((MenuStatGUI)o).OnRewardAnimation(f);
    });

    public static Action<object> OnRewardAnimationEndAction = new Action<object>((object o) => {
        ((MenuStatGUI)o).OnRewardAnimationEnd();
    });

    /// <summary>
    /// Reassigned at each step of the chain: delayed start, count-up, delayed callback.
    /// </summary>
    JobCancellationToken OnRewardToken;
    
    private void DelayedRewardAnimation() {
        OnRewardToken = ActionManager.CancelableAction(DelayedRewardAnimationAction, this, 1f);
    }

    private void DelayedRewardCallback() {
        OnRewardToken = ActionManager.CancelableAction(DelayedRewardCallbackAction, this, 1f);
    }

    private void StartRewardAnimation() {
        OnRewardToken = ActionManager.CancelableAction(OnRewardAnimationAction, OnRewardAnimationEndAction, this, 1f);
    }

    /// <summary>
    /// Maps progress 0..1 to an offset from -AnimationAmount up to 0; with an amount of 50 at
    /// progress 0.4 the offset is -30.
    /// </summary>
    private void OnRewardAnimation(float percentage) {
        int value = MathfHelper.LerpUnClamped(-AnimationAmount, 0, percentage);
        switch (AnimationCurrencyType) {
            case CurrencyType.Gem:
                FakePremium = value;
                break;
            case CurrencyType.Gold:
                FakeGold = value;
                break;
            case CurrencyType.XP:
                FakeXP = value;
                break;
        }
    }
    
    /// <summary>
    /// Tells RewardGUI the count-up finished when it began the reward, then schedules
    /// RewardCallback after a further delay of 1.
    /// </summary>
    private void OnRewardAnimationEnd() {
        if (IsFromRewardGUI) {
            RalroRoSingleton<RewardGUI>.Instance.OnRewardAnimationFinished();
        }
        DelayedRewardCallback();
    }

    /// <summary>
    /// Closes the panel again only if it was opened for this animation, choosing the side by the
    /// same XP-left rule.
    /// </summary>
    private void RewardCallback() {
        if (needHide) {
            if (AnimationCurrencyType == CurrencyType.XP) {
                HideLeft();
            }
            else {
                HideRight();
            }
        }
    }
}
