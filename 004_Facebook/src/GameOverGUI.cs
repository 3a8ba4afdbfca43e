/*
 * Game-over screen that plays the post-level reward and arrow-restock sequence. show first runs
 * ValidateGUI: it sums the enemy rewards of the last level stat and sets MenuStatGUI's fake values
 * so the menu totals start without that reward. It then maps the arrow slots and starts
 * Transition. Transition slides MovingHerp in, counts the reward down while the menu totals rise
 * to match, slides it out, and may show LevelUpGUI before OnEnd. OnEnd animates the arrow restock,
 * offers a refill, waits for BottomHerp and calls OnFinish. OnFinish starts a tutorial or opens
 * the menu stats and an interstitial. Most waits can be skipped with a mouse click.
 */
using System;
using System.Collections;
using ActionManagment;
using RalroRo;
using RalroRo.Attributes;
using UnityEngine;
using UnityEngine.UI;

[RalroRoSingleton(LoadFromPrefab = true, PrefabName = "GUI/Game/GameOverGUI")]
public class GameOverGUI : FadeableGUI<GameOverGUI>
{
    /// <summary>
    /// Length in seconds of the skippable pause, used in Transition and after a level-up in OnEnd.
    /// </summary>
    public float DelayBeforeAnimation = 3f;

    //UNITY
    public GameObject RefillPanel;

    public Pulse RefillPulse;

    public HerpElement RefillHerp;
    public HerpElement BottomHerp;
    public RemainingArrowGUI[] RemainingArrows;
    public Text RemainingArrowsText;

    public GameObject MenuGreenIcon;
    public Text RefillGemText;

    public float TransitionDelay;

    public float RestockingDelay;

    private LevelReward cachedEnemyReward;
    LevelStat currentStat;

    public HerpElement MovingHerp;
    public GameObject SmithButton;
    public GameObject[] SmithMessage;
    
    public Text SkullText;

    public Text XPText;
    public Text GoldText;
    
    protected override bool show(Action onHide = null) {
        ValidateGUI();
        return base.show(onHide);
    }

    void ValidateGUI() {
        AudioManagerGenerated.Assets_Music_Taltelio_Draralor_Game_Over_mp3.PlayOverLay(0.3f);
        cachedGameObject.SetActive(true);

        // Rebuilt on each show, so rewards from earlier games are not carried over.
        cachedEnemyReward = new LevelReward();
        currentStat = GameControl.CurrentCompletedLevel.LevelStats.LastOrDefault();

        var stats = currentStat.RewardStats;
        // Only stats whose source is Enemy are collected, each as the Normal reward type.
        for (int i = 0; i < stats.Count; i++) {
            if (stats[i].RewardSourceType == LevelRewardSourceType.Enemy) {
                stats[i].Collect(cachedEnemyReward, LevelRewardType.Normal);
            }
        }

        MenuStatGUI.Show(false);
        // The negative values hold back the reward in the menu totals. For example, 50 gold gives
        // FakeGold = -50, which RefreshStat moves to 0 as the count-down runs.
        MenuStatGUI.Instance.FakeXP = -cachedEnemyReward.XP;
        MenuStatGUI.Instance.FakeGold = -cachedEnemyReward.Gold;

        RemainingArrowsText.text = LanguageManager.Get("arrows_remaining");
        
        MenuGreenIcon.SetActive(TinyData.HasClaimableDailMission);

        // Messages show when new content exists and the level is not post-tutorial 2, or tutorial
        // 2 is already completed.
        bool messages = (GameControl.CurrentLevel.PostTutorial != 2 || TinyData.IsTutorialCompleted(2)) && TinyData.HasNewContent;
        for(int i = 0; i < SmithMessage.Length; i++) {
            SmithMessage[i].SetActive(messages);
        }

        RefillHerp.gameObject.SetActive(false);
        RefreshRemainingGameArrows();

        StartCoroutine(Transition());
    }

    IEnumerator Transition() {
        // Waits for the first HerpElement's show to finish, so Herps needs at least one entry.
        yield return new WaitForSeconds(Herps[0].Duration);
        
        SetupEnemyReward();
        MovingHerp.SetNewDirection(UnityEngine.UI.Direction.Right);
        MovingHerp.show();
        // A click during the slide ends the wait and calls forceShow so the panel lands in place
        // at once.
        yield return StartCoroutine(SkipEnumerator(MovingHerp.Duration, MovingHerp.forceShow));
        yield return StartCoroutine(SkipEnumerator(DelayBeforeAnimation, null));
        yield return StartCoroutine(EnemyRewardEnumerator());
        MovingHerp.SetNewDirection(UnityEngine.UI.Direction.Left);
        MovingHerp.hide();
        
        yield return StartCoroutine(SkipEnumerator(MovingHerp.Duration, MovingHerp.forceHide));
        
        if(TinyData.DidLevelUpWithLastWin) {
            // The level-up panel's callback resumes the sequence with levelUpped true, so the
            // arrow reward panel is shown first.
            LevelUpGUI.Show(() => StartCoroutine(OnEnd(levelUpped: true)));
        } else {
            StartCoroutine(OnEnd(false));
        }
    }

    IEnumerator OnEnd(bool levelUpped = false) {
        RemainingArrowsText.text = LanguageManager.Get("restock");
        float t = 0f;
        // With RestockingDelay = 2, at t = 1 the slots show 0.5. A delay of 0 makes the loop
        // condition false at once, so the real quantities appear directly.
        float denominator = 1f / RestockingDelay;

        bool skipped = false;

        if (levelUpped) {
            BaseSingleton<ArrowRewardGUI>.Instance.Show();
            yield return new WaitForSeconds(BaseSingleton<ArrowRewardGUI>.Instance.Herp.Duration);
            yield return StartCoroutine(SkipEnumerator(DelayBeforeAnimation, null));
            BaseSingleton<ArrowRewardGUI>.Instance.Hide();
        }

        while (t<RestockingDelay && !skipped) {
            float current = t * denominator;
            t += Time.unscaledDeltaTime;

            // Three arrow slots are expected, indices 0 to 2.
            RemainingArrows[0].SetQuantity(current);
            RemainingArrows[1].SetQuantity(current);
            RemainingArrows[2].SetQuantity(current);
            yield return null;
        }
        
        RemainingArrows[0].ShowRealQuantity();
        RemainingArrows[1].ShowRealQuantity();
        RemainingArrows[2].ShowRealQuantity();

        RemainingArrowsText.text = LanguageManager.Get("arrows_remaining");

        if (Store.CanRefill) {
            RefillGemText.text = Store.RefillPrice.ToStringFast();
            RefillHerp.show(() => RefillPulse.enabled = true);
        }

        // Holds the coroutine until BottomHerp reports that its show finished, and only then calls
        // OnFinish.
        bool block = true;
        BottomHerp.show(() => {
            block = false;
        });
        
        while (block) {
            yield return null;
        }

        OnFinish();
    }
    
    void OnFinish() {
        // Special-arrow tutorial first, then the new-arrow tutorial, otherwise the normal menu
        // flow with an interstitial.
        if (TinyData.PlaySpecialArrowTutorial) {
            var t = SmithButton.AddComponent<TutorialElement>();
            t.Step = 0;
            t.SequenceID = 5;
            TutorialManager.StartSequence(t.SequenceID);

            TutorialManager.PauseAdvance();
        } else if (TinyData.NewArrowIndex > -1) {
            var t = SmithButton.AddComponent<TutorialElement>();
            t.Step = 0;
            t.SequenceID = 25;
            TutorialManager.StartSequence(t.SequenceID,true);

            TutorialManager.PauseAdvance();
            // Message 1 of sequence 25 takes its text key from the new arrow's tutorial message.
            Tutorials.GetCachedInfo(25).Messages[1].Text.Key = Arrows.Instance.ArrowInfos[TinyData.NewArrowIndex].TutorialMessage.Key;
        } else {
            MenuStatGUI.Instance.ActivateGUI(1);
            TinyAds.ShowInterstitial();
        }
        
    }
    void RefreshRemainingGameArrows() {
        // Slot 0 always shows base arrow 0. Slots 1 and 2 follow SelectedArrows[0] and [1]; a -1
        // entry, or slot 2 when SameSpecialArrow is set, is deactivated. For example,
        // SelectedArrows {4, -1} maps Arrows[4] to slot 1 and deactivates slot 2.
        RemainingArrows[0].MapArrow(TinyData.Instance.Arrows[0]);
        for (int i = 0; i < 2; i++) {
            if (TinyData.Instance.SelectedArrows[i] != -1
                && (!TinyData.SameSpecialArrow || i != 1)
                ) {
                RemainingArrows[i+1].MapArrow(TinyData.Instance.Arrows[TinyData.Instance.SelectedArrows[i]]);
            }else {
                RemainingArrows[i+1].Deactivate();
            }
        }
    }
    public void RefillAll() {
        RefillPanel.SetActive(false);
        RemainingArrows[0].RequeryArrow();
        RemainingArrows[1].RequeryArrow();
        RemainingArrows[2].RequeryArrow();
    }
    /// <summary>
    /// Uses scaled Time.deltaTime, unlike the other loops here, so with timeScale 0 only a click
    /// ends the wait. onSkip runs only when a click ended the wait early.
    /// </summary>
    IEnumerator SkipEnumerator(float duration, Action onSkip) {
        float t = 0f;
                
        bool skipped = false;
        while (t < duration && !skipped) {
            if (Input.GetMouseButtonDown(0)) {
                skipped = true;
            }
            t += Time.deltaTime;
            yield return null;
        }
        if (skipped && onSkip != null) {
            onSkip();
        }
    }


    void SetupEnemyReward()  {
        XPText.text = cachedEnemyReward.XP.ToStringFast(); 
        GoldText.text = cachedEnemyReward.Gold.ToStringFast();
        SkullText.text = currentStat.EnemiesKilled.Count.ToStringFast();
    }
    IEnumerator EnemyRewardEnumerator() {
        float t = 0f;
        float denominator = 1f / TransitionDelay;
        float f = 0f;
        bool skipped = false;
        while(t<TransitionDelay && !skipped) {
            // f goes from 0 to 1 and the shown amount is 1 - f. With TransitionDelay = 2 at t =
            // 0.5, 75% of the reward is shown. A click ends the loop and RefreshStat(0) zeroes
            // both the text and the fakes.
            f = t * denominator;
            t += Time.unscaledDeltaTime;

            RefreshStat(1f - f, cachedEnemyReward);
            if (Input.GetMouseButtonDown(0)) {
                skipped = true;
            }
            yield return null;
        }
        RefreshStat(0f, cachedEnemyReward);
    }

    void RefreshStat(float f, LevelReward reward) {
        // For example, 10 gold at f = 0.7 shows 7 and sets FakeGold to -7.
        int tmp = Mathf.RoundToInt(reward.Gold * f);
        MenuStatGUI.Instance.FakeGold = - tmp;
        GoldText.text = tmp.ToString();

        tmp = Mathf.RoundToInt(reward.XP * f);
        MenuStatGUI.Instance.FakeXP = - tmp;
        XPText.text = tmp.ToString();
    }

    public void OnMenuButton() {
        CommonButtonActions.OnMenuButton(true);
    }
    public void OnRestartButton() {
        CommonButtonActions.OnRestartButton();
    }
    public void OnSmithButton() {
        CommonButtonActions.OnSmithButton();
    }
    public void OnNextLevelButton() {
        CommonButtonActions.OnNextLevelButton();
    }
    public void OnTryToRefill() {
        // The arrow slots are refreshed only when the refill went through.
        if (CommonButtonActions.OnTryToRefill()) {
            RefillAll();
        }
    }
}
