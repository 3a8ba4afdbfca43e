/*
 * Runs the game's scripted tutorials. StartTutorial finds an entry by ID and, depending on its
 * Type, either starts a coroutine or starts the level at once. The coroutines step through the
 * entry's Messages with CurrentMessageID and pause on WaitSignal, which ConsumeSignal clears when
 * it is subscribed to MessageGUI events. For guided shots, SetTarget attaches lambdas to
 * ArrowSpawner that limit aiming and firing to a precomputed force and set shootValidArrow when
 * the arrow flies; ReleaseTarget removes them. At the end the tutorial is marked complete and the
 * level starts, or the chain moves on to AdditionalTutorial.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

/// <summary>
/// Reached through RalroRoSingleton&lt;TutorialControl&gt;.Instance, as CurrentText shows. Every
/// coroutine below runs on this component, so deactivating its GameObject stops whichever tutorial
/// is in progress.
/// </summary>
public class TutorialControl : RalroRoSingleton<TutorialControl> 
{
	/// <summary>
	/// Used both as an index into EnemyInfos and as the second argument of the scout's Reset call.
	/// </summary>
	public const int ENEMY_SCOUT = 0;
	public const int ENEMY_WARRIOR = 1;
	/// <summary>
	/// Used as the start argument of Reset and also as a delay in seconds after a message fades in
	/// the usable and arrow flows.
	/// </summary>
	public const float ENEMY_SCOUT_START_DELTA = 0.3f;
	/// <summary>
	/// Index of the scarecrow prefab in EnemyInfos; it matches the literal 8 that Tutorial passes
	/// to Reset.
	/// </summary>
	public const int ENEMY_SCARECROW = 8;

	/// <summary>
	/// When nonzero and not yet completed, UsableTutorial and EnemyTutorial call StartTutorial with
	/// this ID instead of starting the level. The frost and armor-piercing flows set it back to 0.
	/// </summary>
	public static int AdditionalTutorial;

	/// <summary>
	/// Serves as a delay in seconds, and also as a position argument to SetPosition and Reset.
	/// </summary>
	private const float WaitBeforeEnemy = 0.7f;

	/// <summary>
	/// Delay in seconds before the first message in the frost, armor-piercing and first tutorials.
	/// </summary>
	public float WaitBeforeFirstPanel;
	public float WaitBeforePanel = 1f;

	/// <summary>
	/// Static loop variable of the force search in SetTarget. Afterwards it holds the index where
	/// the search stopped, or a value past 500 if nothing matched.
	/// </summary>
	public static int loopCounter;

	/// <summary>
	/// Set by StartTutorial. Every coroutine reads its Messages and ID.
	/// </summary>
	public TutorialEntry currentTutorial;
	/// <summary>
	/// Index into currentTutorial.Messages. It is advanced both by the coroutines and by each
	/// SetTarget call, so the number of messages an entry needs depends on how many shots its flow
	/// asks for.
	/// </summary>
	public int CurrentMessageID;

	/// <summary>
	/// Becomes true only inside the OnArrowShoot hook that SetTarget installs. Both SetTarget and
	/// ReleaseTarget reset it to false, and the coroutines poll it to know that the guided shot was
	/// fired.
	/// </summary>
	bool shootValidArrow = false;

	/// <summary>
	/// A coroutine sets this to true and then waits one frame at a time until it turns false. Some
	/// waits subscribe nothing to ConsumeSignal, so the public setter is how other objects end
	/// them.
	/// </summary>
	public bool WaitSignal { get; set; }

	/// <summary>
	/// Throws if no tutorial has started or if CurrentMessageID is past the end of Messages.
	/// </summary>
	public static string CurrentText
	{
		get
		{
			return (string) RalroRoSingleton<TutorialControl>.Instance.currentTutorial.Messages[RalroRoSingleton<TutorialControl>.Instance.CurrentMessageID].Text;
		}
	}

	/// <summary>
	/// List.Find returns null when no entry has a matching ID, so tutorialNumber must exist or
	/// reading Type throws. EnableShoot(2) runs before the dispatch for every type. The two
	/// production types do nothing beyond that, and Arrow marks itself completed and starts the
	/// level synchronously.
	/// </summary>
	public void StartTutorial(int tutorialNumber)
	{
		currentTutorial = ScriptableObjectBase<Tutorials>.Instance.TutorialEntries.Find(p => p.ID == tutorialNumber);
		BaseSingleton<ArrowSpawner>.Instance.EnableShoot(2);
		switch (currentTutorial.Type) 
		{
		case TutorialTypeEnum.Usable:
			this.StartCoroutine(UsableTutorial());
			break;
		case TutorialTypeEnum.Arrow:
			TinyData.MarkTutorialCompleted(currentTutorial.ID);
			BaseSingleton<GameControl>.Instance.StartLevel(true, false);
			break;
		case TutorialTypeEnum.Enemy:
			this.StartCoroutine(EnemyTutorial());
			break;
		case TutorialTypeEnum.First:
			this.StartCoroutine(Tutorial());
			break;
		case TutorialTypeEnum.NormalArrowProduction:
			break;
		case TutorialTypeEnum.SpecialArrowProduction:
			break;
		case TutorialTypeEnum.FrostArrow:
			this.StartCoroutine(FrostArrowTutorial());
			break;
		case TutorialTypeEnum.ArmorPiercingArrow:
			this.StartCoroutine(ArmorPiercingArrowTutorial());
			break;
		}
	
	}

	/// <summary>
	/// Shows the first message and waits for its fade-down. It then slides the message's image
	/// frame onto an ability button and, for IDs up to 10, runs a three-step TutorialManager
	/// sequence. An entry with no messages skips all of this and goes straight to the chaining
	/// check.
	/// </summary>
	IEnumerator UsableTutorial()
	{
		RectTransform movingTransform = null;
		if (currentTutorial.Messages.Count > 0) 
		{
			BaseSingleton<ArrowSpawner>.Instance.DisableShoot(ArrowSpawner.SHOOT_SCARECROW);
			RalroRoSingleton<MessageGUI>.Instance.Show(currentTutorial.Messages[0], true);

			WaitSignal = true;
			MessageGUI.OnFadeDownStart += ConsumeSignal;
			while (WaitSignal)
			{
				yield return null;
			}
			MessageGUI.OnFadeDownStart -= ConsumeSignal;
			yield return new WaitForSeconds(ENEMY_SCOUT_START_DELTA);
			movingTransform = RalroRoSingleton<MessageGUI>.Instance.AdditionalImageFrameTransform;
			GameObject destination = null;
			Vector3 destinationPosition = Vector3.zero;
			Vector3 start = movingTransform.position;
			// True when the tar ability at the selected setting is not yet enabled. This choice
			// sets both the target button and which scout layout is spawned.
			bool isTarTutorial = !ScriptableObjectBase<Shooters>.Instance.TarAbilities[TinyData.Instance.SelectedSetting].IsEnabled;
			if (isTarTutorial)
			{
				destination = RalroRoSingleton<IngameGUI>.Instance.TarAbility.OnClickHandler.gameObject;
				destinationPosition = RalroRoSingleton<IngameGUI>.Instance.TarAbility.GetComponent<RectTransform>().position;
			}
			else
			{
				destination = RalroRoSingleton<IngameGUI>.Instance.SpecialAbility.OnClickHandler.gameObject;
				destinationPosition = RalroRoSingleton<IngameGUI>.Instance.SpecialAbility.GetComponent<RectTransform>().position;
			}
			float delta = 0f;
			float lerpTime = 0.5f;
			// Uses unscaled time, so the slide plays even while time is paused. delta/lerpTime
			// runs from 0 toward 1 over 0.5 s, about 30 frames at 60 fps. The loop exits before
			// reaching 1, which is why the position is snapped afterwards.
			while (delta < lerpTime)
			{
				movingTransform.position = Vector3.LerpUnclamped(start, destinationPosition, delta/lerpTime);
				delta += Time.unscaledDeltaTime;
				yield return null;
			}

			movingTransform.position = destinationPosition;
			// Entries with IDs above 10 skip the guided sequence and are only marked completed.
			if (currentTutorial.ID <= 10)
			{
				// The sequence is paused right after it is initialized so that each
				// TutorialElement can get its Step and SequenceID before Continue lets the manager
				// act on it.
				TutorialManager.InitializeSequence(this.currentTutorial.ID);
				TutorialManager.PauseAdvance();

				if (isTarTutorial)
				{
					GoblinScout enemy;
					// Two scouts start at the base point with identical setup calls. The only
					// difference is which sample entry method each one uses.
					enemy = PoolManagement.ObjectPool.Instantiate<GoblinScout>(ScriptableObjectBase<Enemies>.Instance.EnemyInfos[0].Object, GameControl.CurrentPathways.BasePoint, Quaternion.identity);
					enemy.Reset(2, 0, false);
					enemy.OnFinished(false);
					enemy.OnReachedTower(false);
					enemy.SampleTowerEntry1();

					enemy = PoolManagement.ObjectPool.Instantiate<GoblinScout>(ScriptableObjectBase<Enemies>.Instance.EnemyInfos[0].Object, GameControl.CurrentPathways.BasePoint, Quaternion.identity);
					enemy.Reset(2, 0, false);
					enemy.OnFinished(false);
					enemy.OnReachedTower(false);
					enemy.SampleTowerEntry2();
					IngameGUI.MapTowerAbility();
				}
				else
				{
					GoblinScout enemy;
					enemy = PoolManagement.ObjectPool.Instantiate<GoblinScout>(ScriptableObjectBase<Enemies>.Instance.EnemyInfos[0].Object, GameControl.CurrentPathways.BasePoint, Quaternion.identity);
					enemy.Reset(2, 0, false);
					enemy.SetPosition(WaitBeforeEnemy);
					enemy.Idle();
					
					// The second scout is rotated −30° about the up axis and receives different
					// Reset and SetPosition arguments from the first.
					enemy = PoolManagement.ObjectPool.Instantiate<GoblinScout>(ScriptableObjectBase<Enemies>.Instance.EnemyInfos[0].Object, GameControl.CurrentPathways.BasePoint, Quaternion.AngleAxis(-30f, Vector3.up));
					enemy.Reset(1, 0, false);
					enemy.SetPosition(0.5f);
					enemy.Idle();
					IngameGUI.MapNonTowerAbility();
				}
			
				movingTransform.gameObject.SetActive(false);
				int currentStep = 0;
				// This local hides the currentTutorial field. The field is reached through
				// this.currentTutorial so that SequenceID still gets the entry's ID.
				TutorialElement currentTutorial = destination.AddComponent<TutorialElement>();

				currentTutorial.Step = currentStep;
				currentTutorial.SequenceID = this.currentTutorial.ID;
				
				TutorialManager.Continue();
				// Each step attaches an element, calls Continue, and then waits here until
				// TutorialManager.CurrentStep moves past the local step number.
				while (TutorialManager.CurrentStep == currentStep)
				{
					yield return null;
				}
				// Set after the first step and left on when this coroutine ends.
				BaseSingleton<GameControl>.Instance.DisallowRefill = true;
				TutorialManager.PauseAdvance();
				yield return new WaitForSeconds(3f);
				currentStep ++;
				currentTutorial = destination.AddComponent<TutorialElement>();
				currentTutorial.Step = currentStep;
				currentTutorial.SequenceID = this.currentTutorial.ID;
				TutorialManager.Continue();

				while (TutorialManager.CurrentStep == currentStep)
				{
					yield return null;
				}
				TutorialManager.PauseAdvance();

				yield return CoroutineHandler.WaitForSeconds(0.2f, true);

				// The third step is attached to the purchase dialog's buy button and flagged
				// IsFinal.
				currentTutorial = RalroRoSingleton<PurchaseGUI>.Instance.BuyButton.AddComponent<TutorialElement>();				
				currentStep ++;
				currentTutorial.Step = currentStep;
				currentTutorial.SequenceID = this.currentTutorial.ID;
				currentTutorial.IsFinal = true;

				TutorialManager.Continue();

				while (TutorialManager.CurrentStep == currentStep)
				{
					yield return null;
				}
				yield return new WaitForSeconds(1f);
			}
			else
			{
				movingTransform.gameObject.SetActive(false);
				TutorialManager.MarkTutorialCompleted(currentTutorial.ID);
			}
			BaseSingleton<ArrowSpawner>.Instance.EnableShoot(ArrowSpawner.SHOOT_SCARECROW);
		}

		// Starts the level unless a chained tutorial is still pending. In that case it restarts
		// the whole dispatch with AdditionalTutorial.
		if (AdditionalTutorial == 0 || TinyData.IsTutorialCompleted(AdditionalTutorial))
			BaseSingleton<GameControl>.Instance.StartLevel(true, false);		
		else
			StartTutorial(AdditionalTutorial);

	}
	
	/// <summary>
	/// CurrentMessageID goes 0, then 1 shown with the finger hint, then 2 through SetTarget() with
	/// no Show call, then 3 through SetTarget(enemy), which is shown. The entry therefore needs at
	/// least four messages.
	/// </summary>
	IEnumerator FrostArrowTutorial()
	{
		AdditionalTutorial = 0;
		RalroRoSingleton<TutorialGUI>.Instance.Ready();
		BaseSingleton<GameControl>.Instance.MapArrows();
		IngameGUI.MapArrows(false, false);
		BaseSingleton<GameControl>.Instance.DisableArrowDecrease = true;
		// The arrow spawner stays inactive until SetTarget switches it back on.
		BaseSingleton<ArrowSpawner>.Instance.cachedGameObject.SetActive(false);
		yield return new WaitForSeconds(WaitBeforeFirstPanel);
		BaseSingleton<GameControl>.Instance.DisableKillCam = true;
		CurrentMessageID = 0;
		yield return new WaitForSeconds(0.5f);
		RalroRoSingleton<MessageGUI>.Instance.HasCloseButton = false;
		RalroRoSingleton<MessageGUI>.Instance.Show(currentTutorial.Messages[CurrentMessageID], true);
		RalroRoSingleton<MessageGUI>.Instance.TutorialMode = true;
		RalroRoSingleton<MessageGUI>.Instance.AllowSetTime = true;

		WaitSignal = true;
		// This wait ends on OnMessageChanged, not on a fade, because the first message runs in
		// TutorialMode.
		MessageGUI.OnMessageChanged += ConsumeSignal;
		while (WaitSignal)
		{
			yield return null;
		}
		MessageGUI.OnMessageChanged -= ConsumeSignal;
		
		BaseSingleton<GameControl>.Instance.DisableKillCam = true;
		CurrentMessageID ++;
		yield return new WaitForSeconds(0.5f);
		RalroRoSingleton<MessageGUI>.Instance.Show(currentTutorial.Messages[CurrentMessageID], false);
		RalroRoSingleton<MessageGUI>.Instance.HasCloseButton = true;
		
		// Puts a finger hint on ArrowButtons[1] and starts its sequence directly, without the
		// pause and continue used in UsableTutorial.
		TutorialElement element = RalroRoSingleton<IngameGUI>.Instance.ArrowButtons[1].gameObject.AddComponent<TutorialElement>();
		element.SequenceID = 4;
		element.Step = 0;
		element.Type = TutorialElementTypeEnum.Finger;
		
		TutorialManager.StartSequence(element.SequenceID, false);
		
		WaitSignal = true;
		MessageGUI.OnFadeDownStart += ConsumeSignal;
		while (WaitSignal)
		{
			yield return null;
		}
		MessageGUI.OnFadeDownStart -= ConsumeSignal;
		
		// The practice shot uses a fixed force that does not depend on any enemy.
		SetTarget();
		while (!shootValidArrow)
		{
			yield return null;
		}
		ReleaseTarget();
		RalroRoSingleton<MessageGUI>.Instance.ForceHide();
		yield return new WaitForSeconds(WaitBeforeEnemy);
		GoblinScout enemy;
		enemy = PoolManagement.ObjectPool.Instantiate<GoblinScout>(ScriptableObjectBase<Enemies>.Instance.EnemyInfos[0].Object, BaseSingleton<GameControl>.Instance.PathList[2][0], Quaternion.identity);
		enemy.Reset(2, 0, ENEMY_SCOUT_START_DELTA);		
		yield return new WaitForSeconds(3f);
		// Time is frozen before SetTarget runs its synchronous search. The search samples the
		// enemy's position at each trial arrow's time of flight.
		GameControl.PauseTime(0f);
		SetTarget(enemy, HitTypeEnum.Head);
		RalroRoSingleton<MessageGUI>.Instance.Show(currentTutorial.Messages[CurrentMessageID], false);
		
		while (!shootValidArrow)
		{
			yield return null;
		}
		Debug.LogError("Moving on Head");
		GameControl.RestoreTime(0.2f);
		ReleaseTarget();
		RalroRoSingleton<MessageGUI>.Instance.ForceHide();

		yield return new WaitForSeconds(2f);
		// The frozen field effect is stopped only in this flow.
		FrozenField.TutorialInstance.Stop();
		TutorialManager.MarkTutorialCompleted(currentTutorial.ID);
		BaseSingleton<GameControl>.Instance.StartLevel(false, true);
		
		// These flags are cleared after StartLevel. IsShootingBlocked has to be reset here because
		// ReleaseTarget set it to true.
		BaseSingleton<GameControl>.Instance.DisableArrowDecrease = false;
		BaseSingleton<GameControl>.Instance.IsShootingBlocked = false;
	}

	/// <summary>
	/// Follows the frost flow, but spawns a warrior from EnemyInfos[1], starts sequence 7, and has
	/// no practice shot. Messages 0, 1 and 2 are used, so the entry needs three.
	/// </summary>
	IEnumerator ArmorPiercingArrowTutorial()
	{
		AdditionalTutorial = 0;
		RalroRoSingleton<TutorialGUI>.Instance.Ready();
		BaseSingleton<GameControl>.Instance.MapArrows();
		IngameGUI.MapArrows(false, false);
		BaseSingleton<GameControl>.Instance.DisableArrowDecrease = true;
		BaseSingleton<ArrowSpawner>.Instance.cachedGameObject.SetActive(false);	
		yield return new WaitForSeconds(WaitBeforeFirstPanel);
		BaseSingleton<GameControl>.Instance.DisableKillCam = true;
		CurrentMessageID = 0;
		yield return new WaitForSeconds(0.5f);
		RalroRoSingleton<MessageGUI>.Instance.HasCloseButton = false;
		RalroRoSingleton<MessageGUI>.Instance.Show(currentTutorial.Messages[CurrentMessageID], true);
		RalroRoSingleton<MessageGUI>.Instance.TutorialMode = true;
		RalroRoSingleton<MessageGUI>.Instance.AllowSetTime = true;
		WaitSignal = true;
		MessageGUI.OnMessageChanged += ConsumeSignal;
		while (WaitSignal)
		{
			yield return null;
		}
		MessageGUI.OnMessageChanged -= ConsumeSignal;
		BaseSingleton<GameControl>.Instance.DisableKillCam = true;
		CurrentMessageID ++;
		yield return new WaitForSeconds(0.5f);
		RalroRoSingleton<MessageGUI>.Instance.HasCloseButton = false;
		RalroRoSingleton<MessageGUI>.Instance.Show(currentTutorial.Messages[CurrentMessageID], false);

		TutorialElement element = RalroRoSingleton<IngameGUI>.Instance.ArrowButtons[1].gameObject.AddComponent<TutorialElement>();
		element.SequenceID = 7;
		element.Step = 0;
		element.Type = TutorialElementTypeEnum.Finger;
		
		TutorialManager.StartSequence(element.SequenceID, false);
		
		WaitSignal = true;
		MessageGUI.OnFadeDownStart += ConsumeSignal;
		while (WaitSignal)
		{
			yield return null;
		}
		MessageGUI.OnFadeDownStart -= ConsumeSignal;
		yield return new WaitForSeconds(WaitBeforeEnemy);
		GoblinWarrior enemy;
		// The warrior gets 1.5 s to advance before time freezes, compared with 3 s for the scout
		// in the frost flow.
		enemy = PoolManagement.ObjectPool.Instantiate<GoblinWarrior>(ScriptableObjectBase<Enemies>.Instance.EnemyInfos[1].Object, BaseSingleton<GameControl>.Instance.PathList[2][0], Quaternion.identity);
		enemy.Reset(2, 1, ENEMY_SCOUT_START_DELTA);
		yield return new WaitForSeconds(1.5f);
		GameControl.PauseTime(0f);
		SetTarget(enemy, HitTypeEnum.Head);
		RalroRoSingleton<MessageGUI>.Instance.Show(currentTutorial.Messages[CurrentMessageID], false);
		RalroRoSingleton<MessageGUI>.Instance.HasCloseButton = false;
		while (!shootValidArrow)
		{
			yield return null;
		}
		Debug.LogError("Moving on Head");
		GameControl.RestoreTime(0.2f);
		ReleaseTarget();
		RalroRoSingleton<MessageGUI>.Instance.ForceHide();
		yield return new WaitForSeconds(2f);
		TutorialManager.MarkTutorialCompleted(currentTutorial.ID);
		BaseSingleton<GameControl>.Instance.StartLevel(false, true);
		
		BaseSingleton<GameControl>.Instance.DisableArrowDecrease = false;
		BaseSingleton<GameControl>.Instance.IsShootingBlocked = false;
	}

	/// <summary>
	/// The equip step works like this. If slot 1 is empty (−1), it copies slot 0 into it, then puts
	/// the tutorial arrow in slot 0 and slides the frame to ArrowSprites[1]. Example: {3,−1}
	/// becomes {IntField,3} and the target is sprite 1. With {−1,−1}, slot 1 stays −1, so the
	/// target is sprite 2.
	/// </summary>
	IEnumerator ArrowTutorial()
	{
		RectTransform movingTransform = null;
		if (currentTutorial.Messages.Count > 0) 
		{
			RalroRoSingleton<MessageGUI>.Instance.Show(currentTutorial.Messages[0], true);
			WaitSignal = true;
			MessageGUI.OnFadeDownStart += ConsumeSignal;
			while (WaitSignal)
			{
				yield return null;
			}
			MessageGUI.OnFadeDownStart -= ConsumeSignal;
			yield return new WaitForSeconds(ENEMY_SCOUT_START_DELTA);
			movingTransform = RalroRoSingleton<MessageGUI>.Instance.AdditionalImageFrameTransform;
			Vector3 destination = Vector3.zero;
			Vector3 start = movingTransform.position;
			Debug.Log("Is Arrow Tutorial? : " + (currentTutorial.Messages[0].IntField > 0) + " " + currentTutorial.Messages[0].IntField);
			if (TinyData.Instance.SelectedArrows[0] != -1 && TinyData.Instance.SelectedArrows[1] == -1)
				TinyData.Instance.SelectedArrows[1] = TinyData.Instance.SelectedArrows[0];
			// Find returns null if no arrow has an InternalType equal to the message's IntField,
			// and the Quantity assignment then throws.
			SpecialArrow currentArrow = TinyData.Instance.Arrows.Find(p => p.InternalType == currentTutorial.Messages[0].IntField);
			currentArrow.Quantity = Bows.CurrentSettingBow.SpecialArrowQuantity;			
			TinyData.Instance.SelectedArrows[0] = currentTutorial.Messages[0].IntField;
			destination = RalroRoSingleton<IngameGUI>.Instance.ArrowSprites[TinyData.Instance.SelectedArrows[1] == -1 ? 2 : 1].GetComponent<RectTransform>().position;
			float delta = 0f;
			float lerpTime = 0.5f;
			while (delta < lerpTime)
			{
				movingTransform.position = Vector3.LerpUnclamped(start, destination, delta/lerpTime);
				delta += Time.unscaledDeltaTime;
				yield return null;
			}
			
			movingTransform.position = destination;
			
			yield return new WaitForSeconds(1f);
		}
		
		TinyData.MarkTutorialCompleted(currentTutorial.ID);
		BaseSingleton<GameControl>.Instance.StartLevel(true, false);
		movingTransform.gameObject.SetActive(false);
		yield return null;
	}
	
	/// <summary>
	/// Shows the first message if there is one, waits for its fade-down, and then either starts the
	/// level or chains, just as UsableTutorial ends.
	/// </summary>
	IEnumerator EnemyTutorial()
	{
		if (currentTutorial.Messages.Count > 0)
		{
			RalroRoSingleton<MessageGUI>.Instance.Show(currentTutorial.Messages[0], true);
			WaitSignal = true;
			MessageGUI.OnFadeDownStart += ConsumeSignal;
			while (WaitSignal)
			{
				yield return null;
			}
			MessageGUI.OnFadeDownStart -= ConsumeSignal;
		}

		if (AdditionalTutorial == 0 || TinyData.IsTutorialCompleted(AdditionalTutorial))
			BaseSingleton<GameControl>.Instance.StartLevel(true, false);		
		else
			StartTutorial(AdditionalTutorial);

		yield return null;
	}
	
	/// <summary>
	/// The first tutorial runs these phases: a scarecrow head shot, free shooting, an intro
	/// cutscene, a goblin head shot followed by the blood-mode prompt, and a second goblin hit on
	/// chest, leg and head. Message indices run 0, 2, 3, 4, 5, 6, 7, 8. Index 1 is used up by
	/// SetTarget's increment and never shown, so the entry needs nine messages.
	/// </summary>
	IEnumerator Tutorial()
	{
		// Scarecrow shooting is disabled here and enabled again just before the guided scarecrow
		// shot.
		BaseSingleton<ArrowSpawner>.Instance.DisableShoot(ArrowSpawner.SHOOT_SCARECROW);

		Debug.Log("Tutorial!!!!!! 1");
		RalroRoSingleton<TutorialGUI>.Instance.Ready();
		BaseSingleton<GameControl>.Instance.MapArrows();
		BaseSingleton<GameControl>.Instance.DisableArrowDecrease = true;
		BaseSingleton<ArrowSpawner>.Instance.cachedGameObject.SetActive(false);
		ScareCrow scareCrow;
		scareCrow = PoolManagement.ObjectPool.Instantiate<ScareCrow>(ScriptableObjectBase<Enemies>.Instance.EnemyInfos[ENEMY_SCARECROW].Object, BaseSingleton<GameControl>.Instance.PathList[2][0]);
		scareCrow.Reset(2, 8, WaitBeforeEnemy);		
		yield return new WaitForSeconds(WaitBeforeFirstPanel);
		Debug.Log("Tutorial!!!!!! 2");
		BaseSingleton<GameControl>.Instance.DisableKillCam = true;
		CurrentMessageID = 0;
		yield return new WaitForSeconds(0.5f);
		Debug.Log("Tutorial!!!!!! 3");
		RalroRoSingleton<MessageGUI>.Instance.Show(currentTutorial.Messages[CurrentMessageID], true);
		RalroRoSingleton<MessageGUI>.Instance.TutorialMode = true;
		RalroRoSingleton<MessageGUI>.Instance.AllowSetTime = true;

		WaitSignal = true;
		MessageGUI.OnMessageChanged += ConsumeSignal;
		while (WaitSignal)
		{
			yield return null;
		}
		MessageGUI.OnMessageChanged -= ConsumeSignal;
		Debug.Log("Tutorial!!!!!! 4");
		BaseSingleton<ArrowSpawner>.Instance.EnableShoot(ArrowSpawner.SHOOT_SCARECROW);
		SetTarget(scareCrow, HitTypeEnum.Head);

		while (!shootValidArrow)
		{
			yield return null;
		}
		Debug.Log("Tutorial!!!!!! 5");
		Debug.LogError("Moving on Head");
		ReleaseTarget();

		// Ending TutorialMode before the next message means that message's wait depends on fade
		// events, not on OnMessageChanged.
		RalroRoSingleton<MessageGUI>.Instance.TutorialMode = false;
		RalroRoSingleton<MessageGUI>.Instance.ForceHide();

		yield return new WaitForSeconds(1f);
		CurrentMessageID = 2;
		yield return new WaitForSeconds(0.5f);
		RalroRoSingleton<MessageGUI>.Instance.Show(currentTutorial.Messages[CurrentMessageID], true);
		RalroRoSingleton<MessageGUI>.Instance.HasCloseButton = true;
		WaitSignal = true;
		MessageGUI.OnFadeDownStart += ConsumeSignal;
		while (WaitSignal)
		{
			yield return null;
		}
		MessageGUI.OnFadeDownStart -= ConsumeSignal;

		// Calling ReleaseTarget again, with no SetTarget in between, clears the hooks and blocks
		// shooting once more before the free-shooting phase.
		ReleaseTarget();

		WaitSignal = true;
		MessageGUI.OnFadeDownEnd += ConsumeSignal;
		while (WaitSignal)
		{
			yield return null;
		}
		MessageGUI.OnFadeDownEnd -= ConsumeSignal;

		// Turning all colliders back on and unblocking shooting lets the player shoot the
		// scarecrow freely until something outside this class clears WaitSignal.
		scareCrow.EnableAllColliders();
		BaseSingleton<GameControl>.Instance.IsShootingBlocked = false;

		WaitSignal = true;
		
		while (WaitSignal)
		{
			yield return null;
		}

		// Matched by EnableShoot(32) just before the first guided goblin shot.
		BaseSingleton<ArrowSpawner>.Instance.DisableShoot(32);

		yield return new WaitForSeconds(2f);
		// The canvas and camera rotator are hidden and the music fades while the intro plays. This
		// wait has no subscriber, so it ends only when other code clears WaitSignal.
		RalroRoSingleton<ScreenSpaceCanvas>.Instance.SetActive(false);
		RalroRoSingleton<CameraRotator>.Instance.SetActive(false);
		GameControl.CurrentMusic.Stop(1f);
		RalroRoSingleton<Intro>.Instance.cachedGameObject.SetActive(true);
		WaitSignal = true;
		while (WaitSignal)
		{
			yield return null;
		}
		RalroRoSingleton<ScreenSpaceCanvas>.Instance.SetActive(true);
		RalroRoSingleton<CameraRotator>.Instance.SetActive(true);
		RalroRoSingleton<Intro>.Instance.cachedGameObject.SetActive(false);
		BaseSingleton<GameControl>.Instance.StartMenuMusic(1f);
		yield return new WaitForSeconds(WaitBeforeEnemy);


		BaseSingleton<GameControl>.Instance.DisableKillCam = true;
		CurrentMessageID ++;
		
		yield return new WaitForSeconds(0.5f);
		RalroRoSingleton<MessageGUI>.Instance.Show(currentTutorial.Messages[CurrentMessageID], true);
		RalroRoSingleton<MessageGUI>.Instance.HasCloseButton = true;
		WaitSignal = true;
		MessageGUI.OnFadeDownStart += ConsumeSignal;
		while (WaitSignal)
		{
			yield return null;
		}
		MessageGUI.OnFadeDownStart -= ConsumeSignal;
		
		GoblinScout enemy;
		enemy = PoolManagement.ObjectPool.Instantiate<GoblinScout>(ScriptableObjectBase<Enemies>.Instance.EnemyInfos[ENEMY_SCOUT].Object, BaseSingleton<GameControl>.Instance.PathList[2][0], Quaternion.identity);
		enemy.Reset(2, ENEMY_SCOUT, ENEMY_SCOUT_START_DELTA);

		WaitSignal = true;
		MessageGUI.OnFadeDownEnd += ConsumeSignal;
		while (WaitSignal)
		{
			yield return null;
		}
		MessageGUI.OnFadeDownEnd -= ConsumeSignal;	

		yield return new WaitForSeconds(WaitBeforeEnemy);
		// Each callback sets the time scale to 1 − f, so time slows by the progress value reported
		// over 0.5 unscaled seconds. The shot is set up only after this finishes.
		yield return this.StartCoroutine(EnumeratorExtension.PeriodicActionUnscaledEnumerator(0.5f, (f)=>{GameControl.SetTimeScale(1f - f);}));
		
		RalroRoSingleton<MessageGUI>.Instance.HasCloseButton = false;
		BaseSingleton<ArrowSpawner>.Instance.EnableShoot(32);
		SetTarget(enemy, HitTypeEnum.Head);
		RalroRoSingleton<MessageGUI>.Instance.Show(currentTutorial.Messages[CurrentMessageID], false);
		while (!shootValidArrow)
		{
			yield return null;
		}
		Debug.LogError("Moving on Head");
		ReleaseTarget();
		// ReleaseTarget set the scale back to 1, so it is zeroed again while the blood-mode dialog
		// is open. The 2.75 s WaitForSeconds below runs on scaled time, so it starts counting only
		// after a dialog button restores the scale to 1.
		GameControl.SetTimeScale(0f);
		AskBloodMode();

		RalroRoSingleton<MessageGUI>.Instance.AllowSetTime = false;
		RalroRoSingleton<MessageGUI>.Instance.ForceHide();
		yield return new WaitForSeconds(2.75f);
		RalroRoSingleton<MessageGUI>.Instance.AllowSetTime = true;
			
		// The kill cam is allowed again for the second scout, and that same enemy is targeted
		// three times.
		BaseSingleton<GameControl>.Instance.DisableKillCam = false;
		enemy = PoolManagement.ObjectPool.Instantiate<GoblinScout>(ScriptableObjectBase<Enemies>.Instance.EnemyInfos[0].Object, BaseSingleton<GameControl>.Instance.PathList[2][0], Quaternion.identity);
		enemy.Reset(2, 0, ENEMY_SCOUT_START_DELTA);
		yield return new WaitForSeconds(WaitBeforeEnemy);
		yield return this.StartCoroutine(EnumeratorExtension.PeriodicActionUnscaledEnumerator(0.5f, (f)=>{GameControl.SetTimeScale(1f - f);}));
		SetTarget(enemy, HitTypeEnum.Chest);
		RalroRoSingleton<MessageGUI>.Instance.Show(currentTutorial.Messages[CurrentMessageID], false);
		while (!shootValidArrow)
		{
			yield return null;
		}
		Debug.LogError("Moving on Chest");
		ReleaseTarget();
		RalroRoSingleton<MessageGUI>.Instance.ForceHide();
		yield return new WaitForSeconds(3f);

		yield return this.StartCoroutine(EnumeratorExtension.PeriodicActionUnscaledEnumerator(0.5f, (f)=>{GameControl.SetTimeScale(1f - f);}));

		// Passing allowOpt false makes the leg search step one force at a time, not in coarse
		// jumps.
		SetTarget(enemy, HitTypeEnum.LegLeft, false);
		RalroRoSingleton<MessageGUI>.Instance.Show(currentTutorial.Messages[CurrentMessageID], false);
		
		while (!shootValidArrow)
		{
			yield return null;
		}
		Debug.LogError("Moving on LegLeft");
		ReleaseTarget();
		RalroRoSingleton<MessageGUI>.Instance.ForceHide();
		yield return new WaitForSeconds(1f);

		yield return this.StartCoroutine(EnumeratorExtension.PeriodicActionUnscaledEnumerator(0.5f, (f)=>{GameControl.SetTimeScale(1f - f);}));
		// Headshot display is forced on only for this final guided shot.
		BaseSingleton<GameControl>.Instance.AlwaysShowHeadshots = true;
		SetTarget(enemy, HitTypeEnum.Head);
		RalroRoSingleton<MessageGUI>.Instance.Show(currentTutorial.Messages[CurrentMessageID], false);
		while (!shootValidArrow)
		{
			yield return null;
		}
		BaseSingleton<GameControl>.Instance.AlwaysShowHeadshots = false;
		Debug.LogError("Moving on Head");
		ReleaseTarget();
		
		RalroRoSingleton<MessageGUI>.Instance.AllowSetTime = false;
		RalroRoSingleton<MessageGUI>.Instance.ForceHide();
		yield return new WaitForSeconds(2.5f);
		yield return CoroutineHandler.WaitForSeconds(0.51f, true);
		CurrentMessageID ++;
		RalroRoSingleton<MessageGUI>.Instance.Show(currentTutorial.Messages[CurrentMessageID], true);
		RalroRoSingleton<MessageGUI>.Instance.HasCloseButton = true;
		WaitSignal = true;
		MessageGUI.OnFadeDownStart += ConsumeSignal;
		while (WaitSignal)
		{
			yield return null;
		}
		MessageGUI.OnFadeDownStart -= ConsumeSignal;
		TutorialManager.MarkTutorialCompleted(currentTutorial.ID);
		// Unlike the frost and armor-piercing flows, this passes false as the second StartLevel
		// argument.
		BaseSingleton<GameControl>.Instance.StartLevel(false, false);
		BaseSingleton<GameControl>.Instance.DisableArrowDecrease = false;
		BaseSingleton<GameControl>.Instance.IsShootingBlocked = false;
	}

	/// <summary>
	/// Reuses the purchase dialog as a yes/no question. Close and buy are hidden, and both actions
	/// set the time scale back to 1, which ends the freeze set before this call. Only yes turns
	/// BloodMode on.
	/// </summary>
	void AskBloodMode()
	{
		RalroRoSingleton<PurchaseGUI>.Instance.Initialize();
		RalroRoSingleton<PurchaseGUI>.Instance.CanClose = true;
		RalroRoSingleton<PurchaseGUI>.Instance.CloseVisible = false;
		RalroRoSingleton<PurchaseGUI>.Instance.BuyVisible = false;
		RalroRoSingleton<PurchaseGUI>.Instance.SetCancelText(LanguageManager.Get("no"));
		RalroRoSingleton<PurchaseGUI>.Instance.SetDescription(LanguageManager.Get("ask_bloodmode"));
		RalroRoSingleton<PurchaseGUI>.Instance.CancelAction = 
		() => 
		{
			GameControl.SetTimeScale(1f); 
		};
		RalroRoSingleton<PurchaseGUI>.Instance.YesAction = () => 
		{
			TinyData.Instance.BloodMode = true;
			GameControl.SetTimeScale(1f);
		};
		RalroRoSingleton<PurchaseGUI>.Instance.Draw();
	}

	/// <summary>
	/// Removes all five ArrowSpawner hooks, so aiming is no longer limited to a tutorial force. It
	/// also blocks shooting and restores normal time, so a new SetTarget call is needed before the
	/// next guided shot.
	/// </summary>
	void ReleaseTarget()
	{
		BaseSingleton<ArrowSpawner>.Instance.MoveBlocked = null;
		BaseSingleton<ArrowSpawner>.Instance.OnValidForce = null;
		BaseSingleton<ArrowSpawner>.Instance.AllowShoot = null;
		BaseSingleton<ArrowSpawner>.Instance.OnArrowShoot = null;
		BaseSingleton<ArrowSpawner>.Instance.OnForceChanged = null;
		shootValidArrow = false;
		BaseSingleton<GameControl>.Instance.IsShootingBlocked = true;
		
		RalroRoSingleton<TutorialGUI>.Instance.HideAll();
		BaseSingleton<ArrowSpawner>.Instance.ClearTutorialLine();
		GameControl.SetTimeScale(1f);
	}

	/// <summary>
	/// The lambdas capture the local idealForce variable, not its current value, so the force the
	/// search assigns later is what they compare against. CurrentMessageID is advanced here, so
	/// every call uses up one message index.
	/// </summary>
	void SetTarget(BaseEnemy be, HitTypeEnum hitTarget, bool allowOpt = true)
	{
		CurrentMessageID ++;
		RalroRoSingleton<TutorialGUI>.Instance.ShowAim();
		BaseSingleton<GameControl>.Instance.IsShootingBlocked = false;
		shootValidArrow = false;
		BaseSingleton<ArrowSpawner>.Instance.ValidForceHandled = false;

		Vector3 idealForce = Vector3.zero;
		
		BaseSingleton<ArrowSpawner>.Instance.cachedGameObject.SetActive(true);
		
		// The tolerances differ. MoveBlocked needs |Δy| < 0.1, while AllowShoot and the shoot hint
		// accept < 0.2. Example: with ideal y −2.0, a force of −1.85 allows the shot and shows the
		// hint but does not block movement.
		BaseSingleton<ArrowSpawner>.Instance.MoveBlocked = ()=>(Mathf.Abs(BaseSingleton<ArrowSpawner>.Instance.Force.y - idealForce.y)<0.1f);
		BaseSingleton<ArrowSpawner>.Instance.OnForceChanged = (f)=>
		{
			if (Mathf.Abs(f - idealForce.y)<0.2f)
			{
				RalroRoSingleton<TutorialGUI>.Instance.ShowShoot();
			}
			else
			{
				RalroRoSingleton<TutorialGUI>.Instance.ShowAim();
			}
		};
		BaseSingleton<ArrowSpawner>.Instance.OnValidForce = ()=>
		{
			RalroRoSingleton<TutorialGUI>.Instance.ShowShoot(); 
			BaseSingleton<ArrowSpawner>.Instance.Force = idealForce;	
			BaseSingleton<ArrowSpawner>.Instance.SetValidTutorialLine();
		};
		BaseSingleton<ArrowSpawner>.Instance.AllowShoot = ()=>(Mathf.Abs(BaseSingleton<ArrowSpawner>.Instance.Force.y - idealForce.y)<0.2f);
		// The force is snapped to the ideal value as the arrow fires, so it follows the
		// precomputed path even when the player is up to 0.2 away.
		BaseSingleton<ArrowSpawner>.Instance.OnArrowShoot = ()=>
		{
			BaseSingleton<ArrowSpawner>.Instance.Force = idealForce;			
			shootValidArrow = true;			
		};
		
		// The search accepts the (desiredAimCounter+1)-th hitting force in scan order: the 21st
		// for the head, the 7th for the chest, the 1st for the legs. Colliders are toggled so the
		// hit tests register the chosen part.
		int aimCounter = 0;
		int desiredAimCounter = 0;
		switch (hitTarget)
		{
		case HitTypeEnum.Head:
			desiredAimCounter = 20;
			be.ChestCollider.enabled = false;
			be.HeadCollider.enabled = true;
			break;
		case HitTypeEnum.Chest:
			be.HeadCollider.enabled = false;
			be.ChestCollider.enabled = true;
			be.LegLeftCollider.enabled = false;
			be.LegRightCollider.enabled = false;
			desiredAimCounter = 6;
			break;
		case HitTypeEnum.LegLeft:
		case HitTypeEnum.LegRight:
			be.ChestCollider.enabled = false;
			be.LegLeftCollider.enabled = true;
			be.LegRightCollider.enabled = true;
			desiredAimCounter = 0;
			break;
		}

		int iterationNumber = 500;
		ArrowPhysic arrow = new ArrowPhysic();
		bool isOpt = allowOpt;

		// The y value is computed as (loopCounter − 250)/50 − 1, where the subtraction uses
		// integers and the division uses floats. Index 0 gives −6, 300 gives 0 and 500 gives 4, in
		// steps of 0.02. SetShooterState updates the shooter for every force it tries.
		for (loopCounter = 0; loopCounter <= iterationNumber; loopCounter++)
		{
			Vector3 force = new Vector3(Bows.CurrentSettingBow.Force, (loopCounter - iterationNumber / 2) / 50f - 1f);
			float angle = Vector2.Angle(force, Vector2Extension.left) * Mathf.Sign(force.y);
			BaseSingleton<Shooter>.Instance.SetShooterState(force, angle, true);

			// This cheap pre-check drops a force when the arrow's end point lands more than 2
			// units past the target part's x. The target is sampled at that arrow's own time of
			// flight.
			Vector3 predictedPosition = arrow.CalculateLastPoint(BaseSingleton<ArrowSpawner>.Instance.cachedTransform.position, 0f, force, CameraRotator.CurrentRotation, new Vector3(0.1f, 0.05f, 0), new Vector3(0.1f, -0.05f, 0), new Vector3(0.35f, 0f, 0));
			Vector3 targetPosition;
			be.PositionSampledAtTimeDelta(arrow.TimeOfFlight, hitTarget, out targetPosition);
			if (predictedPosition.x > targetPosition.x + 2f)
				continue;
			
			arrow.Setup(BaseSingleton<ArrowSpawner>.Instance.cachedTransform.position, 0f, force, CameraRotator.CurrentRotation, new Vector3(0.1f, 0.05f, 0), new Vector3(0.1f, -0.05f, 0), new Vector3(0.35f, 0f, 0));
			bool willHitEnemy = arrow.WillHitEnemy(be, hitTarget);
			// A left-leg target also accepts a hit on the right leg.
			if (!willHitEnemy && hitTarget == HitTypeEnum.LegLeft)
				willHitEnemy = arrow.WillHitEnemy(be, HitTypeEnum.LegRight);
			if (willHitEnemy)
			{

				// This is a coarse-to-fine scan. While isOpt is on, each miss skips 10 extra
				// indices, so the step is 11. The first hit turns isOpt off and backs up 10.
				// Example: a hit at 330 sets 320, the loop adds 1, and fine stepping resumes at
				// 321. Hits seen during the coarse phase do not count toward aimCounter.
				if (isOpt)
				{
					isOpt = false;
					loopCounter -= 10;
					continue;
				}				
			}
			else
			{
				if (isOpt)
				{
					loopCounter += 10;
					continue;
				}
			}
			if (willHitEnemy)
			{
				// Chest forces that would also hit the head are skipped, and leg forces that would
				// hit the chest are skipped, so the guided shot strikes only the named part.
				if (hitTarget == HitTypeEnum.Chest && arrow.WillHitEnemy(be, HitTypeEnum.Head))
				{
					Debug.Log("Migth hit head");
					continue;
				}
				if (hitTarget == HitTypeEnum.LegLeft && arrow.WillHitEnemy(be, HitTypeEnum.Chest))
				{
					continue;
				}
				// If the scan ends before this count is reached, idealForce stays zero and no line
				// or target circle is set.
				if (aimCounter == desiredAimCounter)
				{
					idealForce = force;
					BaseSingleton<ArrowSpawner>.Instance.SetTutorialLine(force);
					RalroRoSingleton<TutorialGUI>.Instance.SetTargetCircle(be.GetCollider(hitTarget).bounds.center);
					break;
				}
				else
					aimCounter ++;		
			}
		}
	}

	/// <summary>
	/// The practice-shot version installs the same hooks and tolerances but uses a fixed force of
	/// (bow force, −2) with no enemy and no search.
	/// </summary>
	void SetTarget()
	{
		CurrentMessageID ++;
		RalroRoSingleton<TutorialGUI>.Instance.ShowAim();
		BaseSingleton<GameControl>.Instance.IsShootingBlocked = false;
		shootValidArrow = false;
		BaseSingleton<ArrowSpawner>.Instance.ValidForceHandled = false;
		
		Vector3 idealForce = Vector3.zero;
		
		BaseSingleton<ArrowSpawner>.Instance.cachedGameObject.SetActive(true);
		
		BaseSingleton<ArrowSpawner>.Instance.MoveBlocked = ()=>(Mathf.Abs(BaseSingleton<ArrowSpawner>.Instance.Force.y - idealForce.y)<0.1f);
		BaseSingleton<ArrowSpawner>.Instance.OnForceChanged = (f)=>
		{
			if (Mathf.Abs(f - idealForce.y)<0.2f)
			{
				RalroRoSingleton<TutorialGUI>.Instance.ShowShoot();
			}
			else
			{
				RalroRoSingleton<TutorialGUI>.Instance.ShowAim();
			}
		};
		BaseSingleton<ArrowSpawner>.Instance.OnValidForce = ()=>
		{
			RalroRoSingleton<TutorialGUI>.Instance.ShowShoot(); 
			BaseSingleton<ArrowSpawner>.Instance.Force = idealForce;	
			BaseSingleton<ArrowSpawner>.Instance.SetValidTutorialLine();
		};
		BaseSingleton<ArrowSpawner>.Instance.AllowShoot = ()=>(Mathf.Abs(BaseSingleton<ArrowSpawner>.Instance.Force.y - idealForce.y)<0.2f);
		BaseSingleton<ArrowSpawner>.Instance.OnArrowShoot = ()=>
		{
			BaseSingleton<ArrowSpawner>.Instance.Force = idealForce;			
			shootValidArrow = true;			
		};

		Vector3 force = new Vector3(Bows.CurrentSettingBow.Force, -2f);
		idealForce = force;
		BaseSingleton<ArrowSpawner>.Instance.SetTutorialLine(idealForce);
	}
	
	/// <summary>
	/// Subscribed to MessageGUI events as a method group, so the matching −= removes it. WaitSignal
	/// is shared, so this ends whichever wait is currently active.
	/// </summary>
	public void ConsumeSignal()
	{
		WaitSignal = false;
	}

}
