/*
 * Runs the victory screen after a level is won. ValidateGUI sorts the last level stat's rewards
 * into three sums and primes the MenuStatGUI fake counters with their negated total. It then
 * starts Transition, which chains coroutines: the level panel slides in, the first-completion
 * bonus counts up if there is one, earned stars fly while the level reward drains, then the enemy
 * panel does the same. Afterwards an optional level-up reward plays, the arrows are restocked, and
 * OnFinish starts a tutorial or shows the next-day prompt and an ad. Most waits end early on a
 * mouse click.
 */
using RalroRo;
using RalroRo.Attributes;
using RalroRo.Extensions;
using ActionManagment;
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
[RalroRoSingleton(LoadFromPrefab = true, PrefabName = "GUI/Game/VictoryGUI")]
public class VictoryGUI : FadeableGUI<VictoryGUI>
{
	/// <summary>
	/// Spins the Ray. Each call moves currentRotationDelta down by a tenth of delta and wraps it
	/// from below 0 back to 1, so the ray turns one full negative revolution per 10 units of
	/// accumulated delta. It runs from FirstLevelRewardEnumerator until SetupEnemyReward or
	/// OnDisable cancels UpdateToken.
	/// </summary>
	private static Action<object, float> OnUpdateAction = delegate(object o, float delta)
	{
		VictoryGUI victoryGUI = (VictoryGUI)o;
		victoryGUI.currentRotationDelta += delta * -0.1f;
		if (victoryGUI.currentRotationDelta > 1f)
		{
			victoryGUI.currentRotationDelta = 0f;
		}
		if (victoryGUI.currentRotationDelta < 0f)
		{
			victoryGUI.currentRotationDelta = 1f;
		}
		float z = Mathf.Lerp(0f, 360f, victoryGUI.currentRotationDelta);
		victoryGUI.Ray.rotation = Quaternion.Euler(0f, 0f, z);
	};

	private const float RotationSpeed = -0.1f;

	public float DelayBetweenTransition = 0.2f;

	public float ValueTransition = 1f;

	public HerpElement[] Stars;

	public GameObject[] StarFills;

	public RemainingArrowGUI[] RemainingArrows;

	public Text RemainingArrowsText;

	public GameObject RefillPanel;

	public Pulse RefillPulse;

	public HerpElement RefillHerp;

	public Text RefillGemText;

	public GameObject MenuButton;

	public GameObject MenuGreenIcon;

	public GameObject SmithButton;

	public GameObject[] SmithMessage;

	public HerpElement BottomHerp;

	public Transform ShakeTransform;

	public GameObject NextLevelButton;

	public RectTransform Ray;

	public HerpElement FirstCompletitionHerp;

	public UIBehaviour[] MovingGroups;

	public UIPulsing NextDayPulse;

	private LevelStat currentStat;

	private LevelReward cachedLevelReward;

	private LevelReward cachedEnemyReward;

	private LevelReward cachedFirstLevelReward;

	private bool firstCompletition;

	private float currentRotationDelta;

	/// <summary>
	/// Handle for the ray rotation registered with ActionManager; both cancel sites rely on it to
	/// stop the spin.
	/// </summary>
	private JobCancellationToken UpdateToken;

	public float FireDelay;

	private bool popped;

	public float DelayBeforeAnimation = 3f;

	public HerpElement MovingHerp;

	public Image[] Flags;

	public Text FlagText;

	public GameObject StarGroup;

	public VictoryStarGUI[] BottomStars;

	private int startCount;

	public GameObject EnemyGroup;

	public Text SkullText;

	public Text XPText;

	public Text GoldText;

	public GameObject GemSeparator;

	public GameObject GemGroup;

	public Text GemText;

	public float TransitionDelay;

	public HorizontalLayoutGroup StarHorizontalLayout;

	public Color VictoryColor;

	public Color EnemiesColor;

	protected override int Layer
	{
		get
		{
			return 11;
		}
	}

	/// <summary>
	/// Setup runs only when the base actually shows the panel, so a show call that changes nothing
	/// does not restart the sequence.
	/// </summary>
	protected override bool show(Action onHide = null)
	{
		bool shown = base.show(onHide);
		if (shown)
		{
			this.ValidateGUI();
		}
		return shown;
	}

	public override void OnDisable()
	{
		base.OnDisable();
		// Stops the ray spin so the static update action no longer touches this panel after it is
		// disabled.
		this.UpdateToken.Cancel();
	}

	/// <summary>
	/// Rebuilds all cached reward sums from scratch on every show, so values from an earlier
	/// victory never carry over.
	/// </summary>
	private void ValidateGUI()
	{
		this.cachedLevelReward = new LevelReward();
		this.cachedEnemyReward = new LevelReward();
		this.cachedFirstLevelReward = new LevelReward();
		this.currentStat = GameControl.CurrentCompletedLevel.LevelStats.LastOrDefault<LevelStat>();
		this.firstCompletition = false;
		List<LevelReward> rewardStats = this.currentStat.RewardStats;
		for (int i = 0; i < rewardStats.Count; i++)
		{
			// Each reward entry is collected into exactly one bucket by its source type. Anything
			// that is neither first-completion nor enemy counts as the level reward.
			if (rewardStats[i].RewardSourceType == LevelRewardSourceType.FirstCompletition)
			{
				this.firstCompletition = true;
				rewardStats[i].Collect(this.cachedFirstLevelReward, LevelRewardType.Normal);
			}
			else if (rewardStats[i].RewardSourceType == LevelRewardSourceType.Enemy)
			{
				rewardStats[i].Collect(this.cachedEnemyReward, LevelRewardType.Normal);
			}
			else
			{
				rewardStats[i].Collect(this.cachedLevelReward, LevelRewardType.Normal);
			}
		}
		MenuStatGUI.Show(false);
		// The fake counters start at minus the combined reward. RefreshStat later moves them
		// toward minus whatever is still left to hand out, reaching 0 once the enemy step ends.
		RalroRoSingleton<MenuStatGUI>.Instance.FakeXP = -this.cachedLevelReward.XP - this.cachedEnemyReward.XP - this.cachedFirstLevelReward.XP;
		RalroRoSingleton<MenuStatGUI>.Instance.FakeGold = -this.cachedLevelReward.Gold - this.cachedEnemyReward.Gold - this.cachedFirstLevelReward.Gold;
		RalroRoSingleton<MenuStatGUI>.Instance.FakePremium = -this.cachedLevelReward.Premium - this.cachedEnemyReward.Premium - this.cachedFirstLevelReward.Premium;
		this.cachedGameObject.SetActive(true);
		this.StarFills[0].SetActive(false);
		this.StarFills[1].SetActive(false);
		this.StarFills[2].SetActive(false);
		this.RemainingArrows[0].MapArrow(TinyData.Instance.Arrows[0], -1);
		// Slots 1 and 2 show the selected special arrows; -1 means no arrow selected. When
		// SameSpecialArrow is set, the second slot stays hidden.
		for (int j = 0; j < 2; j++)
		{
			if (TinyData.Instance.SelectedArrows[j] != -1 && (!TinyData.SameSpecialArrow || j != 1))
			{
				this.RemainingArrows[j + 1].gameObject.SetActive(true);
				this.RemainingArrows[j + 1].MapArrow(TinyData.Instance.Arrows[TinyData.Instance.SelectedArrows[j]], -1);
			}
			else
			{
				this.RemainingArrows[j + 1].gameObject.SetActive(false);
			}
		}
		this.BottomHerp.forceHide();
		AudioManagerGenerated.Assets_Music_Taltelio_Draralor_Win_mp3.PlayOverLay(0.3f);
		// The smith notice shows only when there is new content and the smith tutorial is not
		// still due after this level. OnFinish starts that tutorial in the other case.
		bool hasNewSmithContent = (GameControl.CurrentLevel.PostTutorial != TutorialManager.Tutorial_Smith_ID || TinyData.IsTutorialCompleted(TutorialManager.Tutorial_Smith_ID)) && TinyData.HasNewContent;
		for (int k = 0; k < this.SmithMessage.Length; k++)
		{
			this.SmithMessage[k].SetActive(hasNewSmithContent);
		}
		this.MenuGreenIcon.SetActive(TinyData.HasClaimableDailMission);
		this.NextLevelButton.SetActive(TinyData.Instance.SelectedLevelBySetting != 23);
		base.StartCoroutine(this.Transition());
	}

	private IEnumerator Transition()
	{
		this.MovingHerp.forceHide();
		// Fireworks are timed against the panel's own show animation, at about two thirds and then
		// at its end.
		yield return new WaitForSeconds(this.Herps[0].Duration * 0.66f);
		GUIFireWork.PopRandom(2);
		yield return new WaitForSeconds(this.Herps[0].Duration * 0.33f);
		GUIFireWork.PopRandom(1);
		this.SetupLevelReward();
		this.MovingHerp.SetNewDirection(Direction.LeftToRight);
		this.MovingHerp.show(null);
		// The moving groups stay enabled for one frame with the freshly set-up content and are
		// then switched off, so they stay still while the panel slides and the stars are
		// reparented.
		yield return null;
		for (int i = 0; i < this.MovingGroups.Length; i++)
		{
			this.MovingGroups[i].enabled = false;
		}
		// If the slide is skipped, forceShow snaps the panel into place instead of leaving it
		// mid-animation.
		yield return this.StartCoroutine(this.SkipEnumerator(this.MovingHerp.Duration, new Action(this.MovingHerp.forceShow)));
		yield return this.StartCoroutine(this.SkipEnumerator(this.DelayBeforeAnimation, null));
		if (this.firstCompletition)
		{
			yield return this.StartCoroutine(this.FirstLevelRewardEnumerator());
			yield return this.StartCoroutine(this.SkipEnumerator(3f, null));
		}
		yield return this.StartCoroutine(this.LevelRewardEnumerator());
		this.MovingHerp.SetNewDirection(Direction.RightToLeft);
		this.MovingHerp.hide(null);
		yield return this.StartCoroutine(this.SkipEnumerator(this.MovingHerp.Duration, new Action(this.MovingHerp.forceHide)));
		yield return this.StartCoroutine(this.SkipEnumerator(this.TransitionDelay, null));
		this.SetupEnemyReward();
		this.MovingHerp.SetNewDirection(Direction.LeftToRight);
		this.MovingHerp.show(null);
		yield return null;
		for (int j = 0; j < this.MovingGroups.Length; j++)
		{
			this.MovingGroups[j].enabled = false;
		}
		yield return this.StartCoroutine(this.SkipEnumerator(this.MovingHerp.Duration, new Action(this.MovingHerp.forceShow)));
		yield return this.StartCoroutine(this.SkipEnumerator(this.DelayBeforeAnimation, null));
		yield return this.StartCoroutine(this.EnemyRewardEnumerator());
		this.MovingHerp.SetNewDirection(Direction.RightToLeft);
		this.MovingHerp.hide(null);
		yield return this.StartCoroutine(this.SkipEnumerator(this.MovingHerp.Duration, new Action(this.MovingHerp.forceHide)));
		// With a level-up, OnEnd waits until LevelUpGUI calls back, so the arrow reward plays
		// after that screen.
		if (TinyData.DidLevelUpWithLastWin)
		{
			LevelUpGUI.Show(delegate ()
			{
				this.StartCoroutine(this.OnEnd(true));
			});
		}
		else
		{
			this.StartCoroutine(this.OnEnd(false));
		}
		yield break;
	}

	private IEnumerator FirstLevelRewardEnumerator()
	{
		// Starts the ray spin, which keeps running until SetupEnemyReward cancels it.
		this.UpdateToken = ActionManager.OnUpdate(VictoryGUI.OnUpdateAction, this, false);
		
		float delay = this.TransitionDelay;
		float denominator = 1f / delay;
		float t = 0f;
		float f = 0f;
		bool skipped = false;
		this.FirstCompletitionHerp.show(delegate
		{
			AudioManagerGenerated.Assets_Resources_BundleResources_Internal_Audio_coin_comp_bonus_hit_wav.Play();
        });
		while (t < delay && !skipped)
		{
			// f is taken before t advances, so the last frame shows slightly less than the full
			// bonus; the call after the loop shows it exactly.
			f = t * denominator;
			t += Time.unscaledDeltaTime;
			this.LoadFirstLevelValues(f);
			if (Input.GetMouseButtonDown(0))
			{
				skipped = true;
			}
			yield return null;
		}
		this.LoadFirstLevelValues(1f);
		this.FirstCompletitionHerp.forceShow();
		yield break;
	}

	private void LoadFirstLevelValues(float t)
	{
		// The texts count from the level reward up to level plus bonus. For example, gold 100 with
		// bonus 50 at t 0.5 shows 125. Convert.ToInt32 rounds halves to even.
		this.XPText.text = (this.cachedLevelReward.XP + Convert.ToInt32((float)this.cachedFirstLevelReward.XP * t)).ToStringFast();
		this.GoldText.text = (this.cachedLevelReward.Gold + Convert.ToInt32((float)this.cachedFirstLevelReward.Gold * t)).ToStringFast();
		this.GemText.text = (this.cachedLevelReward.Premium + Convert.ToInt32((float)this.cachedFirstLevelReward.Premium * t)).ToStringFast();
	}

	private void SetupEnemyReward()
	{
		for (int i = 0; i < this.MovingGroups.Length; i++)
		{
			this.MovingGroups[i].enabled = true;
		}
		// The enemy panel has no ray spin, so the rotation started for the first-completion bonus
		// ends here.
		this.UpdateToken.Cancel();
		this.EnemyGroup.SetActive(true);
		this.StarGroup.SetActive(false);
		this.XPText.text = this.cachedEnemyReward.XP.ToStringFast();
		this.GoldText.text = this.cachedEnemyReward.Gold.ToStringFast();
		this.SkullText.text = this.currentStat.EnemiesKilled.Count.ToStringFast();
		this.GemSeparator.SetActive(false);
		this.GemGroup.SetActive(false);
		this.Flags[0].color = this.EnemiesColor;
		this.Flags[1].color = this.EnemiesColor;
		this.FlagText.text = LanguageManager.Get("enemies_defeated");
		this.FirstCompletitionHerp.gameObject.SetActive(false);
	}

	private void SetupLevelReward()
	{
		for (int i = 0; i < this.MovingGroups.Length; i++)
		{
			this.MovingGroups[i].enabled = true;
		}
		this.EnemyGroup.SetActive(false);
		this.StarGroup.SetActive(true);
		// Stars earned are 3 minus the enemies left on the tower. For example, 1 enemy gives 2
		// stars, so BottomStars[2] is hidden. The layout group positions the shown stars.
		this.startCount = 3 - BaseSingleton<GameControl>.Instance.EnemiesOnTower.Count;
		for (int i = 0; i < this.startCount; i++)
		{
			this.BottomStars[i].cachedGameObject.SetActive(true);
			this.BottomStars[i].cachedTransform.SetParent(this.StarHorizontalLayout.transform);
		}
		for (int i = this.startCount; i < 3; i++)
		{
			this.BottomStars[i].cachedGameObject.SetActive(false);
		}
		this.XPText.text = this.cachedLevelReward.XP.ToStringFast();
		this.GoldText.text = this.cachedLevelReward.Gold.ToStringFast();
		this.GemText.text = this.cachedLevelReward.Premium.ToStringFast();
		this.GemSeparator.SetActive(true);
		this.GemGroup.SetActive(true);
		this.Flags[0].color = this.VictoryColor;
		this.Flags[1].color = this.VictoryColor;
		// The level index is zero-based, so 1 is added for the displayed day.
		this.FlagText.text = string.Format(LanguageManager.Get("day_completed"), TinyData.Instance.SelectedLevelBySetting + 1);
	}

	private IEnumerator SkipEnumerator(float duration, Action onSkip)
	{
		float t = 0f;
		bool skipped = false;
		// Unlike the count-up loops, this wait uses scaled time, so it stretches or stops with
		// Time.timeScale.
		while (t < duration && !skipped)
		{
			if (Input.GetMouseButtonDown(0))
			{
				skipped = true;
			}
			t += Time.deltaTime;
			yield return null;
		}
		if (skipped && onSkip != null)
		{
			onSkip();
		}
		yield break;
	}

	private IEnumerator LevelRewardEnumerator()
	{
		float t = 0f;
		float denominator = 1f / this.TransitionDelay;
		// Each star flies for half the transition, so a star launched up to halfway through still
		// lands before the count-down ends.
		float travelTime = this.TransitionDelay / 2f;
		float f = 0f;
		bool skipped = false;
		int starSetOff = 1;
		this.popped = false;
		// Moves every star out of the layout group under the panel root so its flight is not
		// repositioned by the layout.
		this.BottomStars[0].Reparent();
		this.BottomStars[1].Reparent();
		this.BottomStars[2].Reparent();
		// Only the first star carries the landing callback, so the fireworks, shake and sound
		// trigger once, when it arrives.
		this.BottomStars[0].StartMove(travelTime, new Action(this.EndStarEffect));

		while (t < this.TransitionDelay && !skipped)
		{
			f = t * denominator;
			t += Time.unscaledDeltaTime;
			// Drains the level reward while still counting the enemy reward as pending. For
			// example, gold 200 with enemy gold 50 at f 0.25 shows 150 and sets FakeGold to -200,
			// then ends at 0 shown and -50.
			this.RefreshStat(1f - f, this.cachedLevelReward, true, this.cachedEnemyReward);
			// starSetOff holds which star launches next. Stars 1 and 2 leave after FireDelay and
			// 2×FireDelay, unless the loop ends first.
			if (starSetOff == 1 && this.FireDelay < t)
			{
				this.BottomStars[1].StartMove(travelTime, null);
				starSetOff++;
			}
			if (starSetOff == 2 && this.FireDelay * 2f < t)
			{
				this.BottomStars[2].StartMove(travelTime, null);
				starSetOff++;
			}
			if (Input.GetMouseButtonDown(0))
			{
				skipped = true;
			}
			yield return null;
		}
		// Lands any star still in flight or never launched, so all of them end parented to their
		// targets even after a skip.
		this.BottomStars[0].ForceFinish();
		this.BottomStars[1].ForceFinish();
		this.BottomStars[2].ForceFinish();
		this.RefreshStat(0f, this.cachedLevelReward, true, this.cachedEnemyReward);
		yield break;
	}

	private void EndStarEffect()
	{
		// popped is reset at the start of each level count-down, so a second landing call cannot
		// repeat the fireworks. The number of firework calls follows the stars earned: one call
		// for one star, three for three.
		if (!popped)
		{
			GUIFireWork.PopRandom(2);
			if (startCount > 1) { GUIFireWork.PopRandom(2, 0.3f); }
			if (startCount > 2) { GUIFireWork.PopRandom(2, 0.6f); }
			this.popped = true;
		}
		this.StartCoroutine(this.ShakeTransform.Shake(1f, 10f, 10f, 0.001f, null));
		AudioManagerGenerated.Assets_SoundSFX_EXPLOSION_Short_Kickback_Crackle_stereo_wav.Play();
	}

	private IEnumerator EnemyRewardEnumerator()
	{
		float t = 0f;
		float denominator = 1f / this.TransitionDelay;
		float f = 0f;
		bool skipped = false;
		while (t < this.TransitionDelay && !skipped)
		{
			f = t * denominator;
			t += Time.unscaledDeltaTime;
			// No additional reward is passed, so the fake counters here run from minus the enemy
			// reward up to 0. Gems are left untouched.
			this.RefreshStat(1f - f, this.cachedEnemyReward, false, null);
			if (Input.GetMouseButtonDown(0))
			{
				skipped = true;
			}
			yield return null;
		}
		this.RefreshStat(0f, this.cachedEnemyReward, false, null);
		yield break;
	}

	/// <summary>
	/// f is the share of the reward still to hand out: 1 shows it all on the panel, and 0 leaves
	/// the panel at 0 with only additionalReward still pending in the counters.
	/// </summary>
	private void RefreshStat(float f, LevelReward reward, bool allowGem, LevelReward additionalReward = null)
	{
		int amount = Mathf.RoundToInt((float)reward.Gold * f);
		RalroRoSingleton<MenuStatGUI>.Instance.FakeGold = -amount - ((additionalReward == null) ? 0 : additionalReward.Gold);
		this.GoldText.text = amount.ToString();
		if (allowGem)
		{
			amount = Mathf.RoundToInt((float)reward.Premium * f);
			RalroRoSingleton<MenuStatGUI>.Instance.FakePremium = -amount - ((additionalReward == null) ? 0 : additionalReward.Premium);
			this.GemText.text = amount.ToString();
		}
		amount = Mathf.RoundToInt((float)reward.XP * f);
		RalroRoSingleton<MenuStatGUI>.Instance.FakeXP = -amount - ((additionalReward == null) ? 0 : additionalReward.XP);
		this.XPText.text = amount.ToString();
	}

	private IEnumerator OnEnd(bool levelUpped = false)
	{
		if (levelUpped)
		{
			ArrowRewardGUI.Instance.Show();
			// The arrow reward shows for its animation length in scaled time, then for a skippable
			// delay, before it is hidden.
			yield return new WaitForSeconds(ArrowRewardGUI.Instance.Herp.Duration);
			yield return this.StartCoroutine(SkipEnumerator(this.DelayBeforeAnimation, null));
			ArrowRewardGUI.Instance.Hide();
		}
		this.RemainingArrows[0].MapArrow(TinyData.Instance.Arrows[0]);
		int[] selectedArrows = TinyData.Instance.SelectedArrows;
		// Same slot rules as in ValidateGUI, but now mapped with the default second argument for
		// the restock display.
		if (selectedArrows[0] != -1 || TinyData.SameSpecialArrow)
		{
			this.RemainingArrows[1].MapArrow(TinyData.Instance.Arrows[selectedArrows[0]]);
		}
		if (selectedArrows[1] != -1 && !TinyData.SameSpecialArrow)
		{
			this.RemainingArrows[2].MapArrow(TinyData.Instance.Arrows[selectedArrows[1]]);
		}
		this.RemainingArrowsText.text = LanguageManager.Get("restock");
		float t = 0f;
		float denominator = 1f / this.TransitionDelay;
		bool skipped = false;
		// Arrow quantities fill from 0 to 1 over the transition. Clicks do not skip this loop.
		while (t < this.TransitionDelay && !skipped)
		{
			float current = t * denominator;
			t += Time.unscaledDeltaTime;
			this.RemainingArrows[0].SetQuantity(current);
			this.RemainingArrows[1].SetQuantity(current);
			this.RemainingArrows[2].SetQuantity(current);
			yield return null;
		}
		this.RemainingArrows[0].ShowRealQuantity();
		this.RemainingArrows[1].ShowRealQuantity();
		this.RemainingArrows[2].ShowRealQuantity();
		this.RemainingArrowsText.text = LanguageManager.Get("arrows_remaining");
		// The refill offer is held back whenever OnFinish is going to start a tutorial.
		if (Store.CanRefill && !WillShowTutorial)
		{
			this.RefillGemText.text = Store.RefillPrice.ToStringFast();
			this.RefillHerp.show(delegate
			{
				this.RefillPulse.enabled = true;
			});
		}
		// Waits for the bottom panel's show callback, so OnFinish runs only after that panel has
		// fully appeared.
		bool block = true;
		this.BottomHerp.show(delegate
		{
			block = false;
		});
		while (block)
		{
			yield return null;
		}
		this.OnFinish();
		yield break;
	}

	private bool WillShowTutorial
	{
		get
		{
			// True exactly when OnFinish takes one of its three tutorial branches, in the same
			// order of conditions.
			return (GameControl.CurrentLevel.PostTutorial == TutorialManager.Tutorial_Smith_ID && !TinyData.IsTutorialCompleted(TutorialManager.Tutorial_Smith_ID)) || TinyData.PlaySpecialArrowTutorial || TinyData.NewArrowIndex > -1;
		}
	}

	private void OnFinish()
	{
		if (GameControl.CurrentLevel.PostTutorial == TutorialManager.Tutorial_Smith_ID && !TinyData.IsTutorialCompleted(TutorialManager.Tutorial_Smith_ID))
		{
			// The tutorial element is attached at runtime to the button the sequence points at,
			// starting from step 0. Advance stays paused until the sequence resumes it.
			TutorialElement tutorialElement = this.MenuButton.AddComponent<TutorialElement>();
			tutorialElement.Step = 0;
			tutorialElement.SequenceID = GameControl.CurrentLevel.PostTutorial;
			TutorialManager.StartSequence(tutorialElement.SequenceID, false);
			TutorialManager.PauseAdvance();
		}
		else if (TinyData.PlaySpecialArrowTutorial)
		{
			TutorialElement tutorialElement = this.SmithButton.AddComponent<TutorialElement>();
			tutorialElement.Step = 0;
			tutorialElement.SequenceID = TutorialManager.Tutorial_Bow_ID;
			TutorialManager.StartSequence(tutorialElement.SequenceID, false);
			TutorialManager.PauseAdvance();
		}
		else if (TinyData.NewArrowIndex > -1)
		{
			TutorialElement tutorialElement = this.SmithButton.AddComponent<TutorialElement>();
			tutorialElement.Step = 0;
			tutorialElement.SequenceID = 25;
			TutorialManager.StartSequence(tutorialElement.SequenceID, true);
			TutorialManager.PauseAdvance();
			// The new arrow's message key is written into the sequence's second message after the
			// sequence starts.
			Tutorials.GetCachedInfo(25).Messages[1].Text.Key = ScriptableObjectBase<Arrows>.Instance.ArrowInfos[TinyData.NewArrowIndex].TutorialMessage.Key;
		}
		else
		{
			this.NextDayPulse.enabled = true;
			RalroRoSingleton<MenuStatGUI>.Instance.ActivateGUI(1, true);
			TinyAds.ShowInterstitial();
		}
	}

	public void OnMenuButton()
	{
		CommonButtonActions.OnMenuButton(true);
	}

	public void OnRestartButton()
	{
		CommonButtonActions.OnRestartButton();
	}

	public void OnSmithButton()
	{
		// The level advances before the smith opens.
		CommonButtonActions.AdvanceLevel();
		CommonButtonActions.OnSmithButton();
	}

	public void OnNextLevelButton()
	{
		CommonButtonActions.OnNextLevelButton();
	}

	public void OnTryToRefill()
	{
		// The arrows refill only when the purchase helper reports success.
		if (CommonButtonActions.OnTryToRefill())
		{
			this.RefillAll();
		}
	}

	public void RefillAll()
	{
		this.RefillPanel.SetActive(false);
		// Each slot re-reads its arrow so the refilled quantities show.
		this.RemainingArrows[0].RequeryArrow();
		this.RemainingArrows[1].RequeryArrow();
		this.RemainingArrows[2].RequeryArrow();
	}
}
