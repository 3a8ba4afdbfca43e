/*
 * Sets up and runs the main menu scene. On awake it applies saved settings, starts the music, may
 * force tutorial state and gold, and shows either the smith view or the character view. Button
 * handlers open options, smith and story screens; opening a story goes through
 * MainMenuAnimationController's powder throw, whose callback shows the story GUI and starts the
 * blur. Update turns horizontal drags into camera moves between the characters and the blacksmith,
 * but only while no overlay GUI is open, no throw is running and tutorial 2 is complete.
 */
using System;
using UnityEngine;

using ActionManagment;


public class MainMenuControl : RalroRoSingleton<MainMenuControl>
{

	private const float swipeNormalizedThreshold = .5f;

	public bool ForceSmithTutorial;
	public bool ForceEquipTutorial;


	/// <summary>
	/// When true, awake shows the smith-side stats and sounds instead of the character menu;
	/// tutorial 5 setup sets it. Being static, it keeps its value across scene loads.
	/// </summary>
	public static bool FirstScreenSmith;

	AudioSourceComp WaterAmbient;

	public float SoundsFadeDuration;

	AudioSourceComp fireLoop;
	AudioSourceComp mainEnvironment;
	
	ActionManagment.JobCancellationToken PlayToken;
	
	/// <summary>
	/// Delayed action used by ShowError: plays the selected setting's playable clip.
	/// </summary>
	static System.Action PlayAction = new System.Action(() =>
	{
		MainMenuAnimationController.Playable(TinyData.Instance.SelectedSettingType);
	});

	public override void RalroRoAwake()
	{
		base.RalroRoAwake();
		ParallaxCamera.DisableParallax = !TinyData.Instance.Parallax;
		PreloadAllNeededObjects();
		Time.timeScale = 1;
		AudioManager.MusicVolume = TinyData.Instance.Music;
		AudioManager.SoundEffectsVolume = TinyData.Instance.Sound;
		AudioManagerGenerated.Assets_Music_Menu_Loop_wav.Play().FadeIn(1, 1);
		RalroRoSingleton<TutorialManager>.Init();

		// Tutorial 1 done but 2 not: gold is raised to just over ten of arrow 0's price (price 20
		// gives at least 201), then sequence 2 resumes at step 1.
		if (TinyData.IsTutorialCompleted(1) && TinyData.IsTutorialCompleted(2) == false)
		{
			var cost = 10 * ScriptableObjectBase<Arrows>.Instance.ArrowInfos[0].Price;
			TinyData.Instance.Gold = (int)Mathf.Max(TinyData.Instance.Gold, cost + 1);
			TutorialManager.StartSequence(2);
			TutorialManager.CurrentStep = 1;
			TutorialManager.Continue();
		}
		else if (TinyData.IsTutorialCompleted(5) == false && TinyData.Instance.Arrows[1].IsEnabled )
		{
			// Tutorial 5 pending with arrow 1 enabled: empties arrow slot 0, makes bow 1 unbought
			// and unequipped, equips bow 0, and guarantees gold for bow 1 plus five of arrow 1
			// (prices 100 and 20 give at least 201) and at least 10 premium, then resumes sequence
			// 5 at step 1 on the smith screen.
			TinyData.Instance.SelectedArrows[0] = -1;
			TinyData.Instance.BowList[1].Bought = false;
			TinyData.Instance.BowList[1].Equipped = false;

			TinyData.Instance.BowList[0].Equipped = true;

			var cost = ScriptableObjectBase<Bows>.Instance.BowInfos[1].Price + 5 * ScriptableObjectBase<Arrows>.Instance.ArrowInfos[1].Price;
			TinyData.Instance.Gold = (int)Mathf.Max(TinyData.Instance.Gold, cost + 1);
			TinyData.Instance.Premium = Mathf.Max(TinyData.Instance.Premium, 10);

			TutorialManager.StartSequence(5);
			TutorialManager.CurrentStep = 1;
			TutorialManager.Continue();
			FirstScreenSmith = true;
		}


		if (FirstScreenSmith)
		{
			MenuStatGUI.ShowRight();
			LoadSmithSounds();
		}
		else
		{
			MenuStatGUI.Show(true);
			LoadMenuSounds();
		}
		MenuGUI.Show(FirstScreenSmith);

		// Continues an active tutorial 2, 5 or 25 once the menu GUI has been shown.
		if (TutorialManager.ActiveTutorialID == 2 || TutorialManager.ActiveTutorialID == 5 || TutorialManager.ActiveTutorialID == 25)
			TutorialManager.Continue();


		CheckForCompensation();


		// The rate prompt is tried only when ActiveTutorialID is -1 and more than ten levels are
		// completed.
		if (TutorialManager.ActiveTutorialID == -1 && TinyData.Instance.CompletedLevels.Count > 10)
			RateHelper.TryToFire();
	}

	/// <summary>
	/// Shows the compensation GUI for saves whose OriginalVersion is below 4 that have not
	/// collected compensation 1.
	/// </summary>
	void CheckForCompensation()
	{

		if (TinyData.Instance.OriginalVersion < 4 && !TinyData.Instance.IsCompensationCollected(1))
		{
			var comp = RalroRoSingleton<Version4CompensationGUI>.Instance;
			comp.Initialize();
			comp.Draw();
		}
	}


	/// <summary>
	/// Each ambience loop is started only while its stored reference is null, so repeated calls do
	/// not stack copies.
	/// </summary>
	void CommonSounds()
	{
		if (fireLoop == null)
			fireLoop = AudioManagerGenerated.Assets_Resources_BundleResources_Internal_Audio_fire_loop_wav.Play();
		if (mainEnvironment == null)
			mainEnvironment = AudioManagerGenerated.Assets_Resources_BundleResources_Internal_Audio_Environment_Main_Menu_wav.Play();
	}

	void LoadMenuSounds()
	{
		CommonSounds();
	}
	void LoadSmithSounds()
	{
		CommonSounds();
	}

	public void OpenStoryAsMan()
	{
		this.OpenStory( LevelSettingTypeEnum.Man );
	}

	public void OpenStoryAsDwarf()
	{
		this.OpenStory( LevelSettingTypeEnum.Dwarf );
	}

	public void OpenStoryAsElf()
	{
		this.OpenStory( LevelSettingTypeEnum.Elf );
	}

	public void ReactivateBaseUIs()
	{
		RalroRoSingleton<MainMenuWorldGUI>.Instance.ShoutMan();

		for (int i = 0; i < RalroRoSingleton<MainMenuWorldGUI>.Instance.InputRects.Count; i++)
			RalroRoSingleton<MainMenuWorldGUI>.Instance.InputRects[i].SetActive(true);

		MenuGUI.ShowAll(); 
	}

	public void OpenOptions()
	{
		DisableAndHideCharacterGUI();
		FadeableGUI<OptionsGUI>.Show( new System.Action( ReactivateBaseUIs ) );
	}

	/// <summary>
	/// keepMenu true leaves the menu shown behind the smith GUI; ReactivateBaseUIs is handed to the
	/// GUI as its callback.
	/// </summary>
	public void OpenSmith()
	{
		Debug.Log("OpenSmith");
		DisableAndHideCharacterGUI(true);
		FadeableGUI<SmithGUI>.Show(new System.Action(ReactivateBaseUIs));
		if (!TutorialManager.Tutorial_Smith_Say_Hi)
		{ 
			MenuGUI.ShowStartGame();
		}
	}

	/// <summary>
	/// Each call starts a new water loop and overwrites WaterAmbient; smith-tutorial state decides
	/// whether the smith menu or nothing is shown.
	/// </summary>
	public void GotoSmith()
	{
		MenuStatGUI.HideLeft();

		if (!TutorialManager.Tutorial_Smith_First)
			MenuGUI.ShowSmith();
		else
			MenuGUI.HideAll();

		BaseSingleton<SmithBubbleGUI>.Instance.SayRandom();
		RalroRoSingleton<MenuCamera>.Instance.SetLookAt( MenuCamera.LookAtTypeEnum.BlackSmith );
		
		WaterAmbient = AudioManagerGenerated.Assets_SoundSFX_Water_LP_wav.Play();
		WaterAmbient.FadeIn( 1, 1);


		LoadSmithSounds();

	}

	/// <summary>
	/// Reverses GotoSmith, calling Stop(1) on the water loop only if one was started.
	/// </summary>
	public void GotoCharacters()
	{
		MenuStatGUI.ShowLeft();

		MenuGUI.ShowMenu();
		RalroRoSingleton<MenuCamera>.Instance.SetLookAt( MenuCamera.LookAtTypeEnum.Characters );

		if (WaterAmbient != null)
			WaterAmbient.Stop(1);


		LoadMenuSounds();
	}


	/// <summary>
	/// Disables every character input rect and hides the world message; keepMenu true leaves the
	/// menu buttons shown.
	/// </summary>
	private void DisableAndHideCharacterGUI( bool keepMenu = false)
	{
		for (int i = 0; i < RalroRoSingleton<MainMenuWorldGUI>.Instance.InputRects.Count; i++)
			RalroRoSingleton<MainMenuWorldGUI>.Instance.InputRects[i].SetActive(false);

		MainMenuWorldGUI.HideMessage();

		if (!keepMenu)
			MenuGUI.HideAll();
	}

	/// <summary>
	/// Locked settings take the error path. Unlocked ones are saved as selected and inputs are
	/// disabled, but the story GUI and blur appear only when the powder throw reports its
	/// explosion.
	/// </summary>
	public void OpenStory(LevelSettingTypeEnum type)
	{
		if (TinyData.IsSettingUnlocked(type))
		{
			TinyData.Instance.SelectedSetting = (int)type;

			DisableAndHideCharacterGUI();
		
			MainMenuAnimationController.ThrowPowder(type, () =>
			{
				FadeableGUI<StoryGUI>.Show(null);
				StartBlurEffect();

				
			});

		}
		else
		{
			ShowError(type);
		}
	}

	public void ShowError(LevelSettingTypeEnum type)
	{
		MainMenuWorldGUI.Say( type, LanguageManager.Get( "menu_error_onlymanavailable" ) );

		MainMenuAnimationController.NotPlayable(type);

		// After 0.8 seconds the character plays its playable clip; OnDisable cancels the token if
		// the object goes away first.
		PlayToken = ActionManager.CancelableAction(PlayAction, 0.8f, true);
	}

	/// <summary>
	/// Cancel drops the pending powder callback, so a late explosion cannot reopen the story GUI
	/// after it is closed.
	/// </summary>
	public void CloseStory()
	{
		ReactivateBaseUIs();
		MainMenuAnimationController.Cancel();
		RalroRoSingleton<StoryGUI>.Instance.Hide(() =>
		{
			StopBlurEffect();
		});
	}

	public void StartBlurEffect()
	{
		RalroRoSingleton<MenuCamera>.Instance.ParallaxScript.enabled = false;
		RalroRoSingleton<PostEffectManager>.Instance.StartBlur();
	}
	public void StopBlurEffect()
	{
		ReactivateBaseUIs();
		RalroRoSingleton<MenuCamera>.Instance.ParallaxScript.enabled = true;
		RalroRoSingleton<PostEffectManager>.Instance.EndBlur();
	}



	private void PreloadAllNeededObjects()
	{
		ScriptableObjectBase<Enemies>.Preload();
		ScriptableObjectBase<Images>.Preload();
	}

	void OnDisable()
	{
		PlayToken.Cancel();
	}

	/// <summary>
	/// Swipe state is static, shared by all instances and kept across scene loads.
	/// </summary>
	static float startTime;
	static Vector3 startSwipePoint;
	static float currentTime;
	static Vector3 currentSwipePoint;
	static bool swipeHandled = false;
	/// <summary>
	/// Minimum pointer travel in pixels before a drag counts as a swipe.
	/// </summary>
	static float swipeThreshold = 50;
	static Vector2 swipedistance;

	/// <summary>
	/// Ignored while any overlay GUI is open, a throw is running, or tutorial 2 is unfinished.
	/// </summary>
	void Update()
	{
		if (RalroRoSingleton<ShopGUI>.Instance.IsActive ||
			RalroRoSingleton<OptionsGUI>.Instance.IsActive ||
			RalroRoSingleton<AchievementsGUI>.Instance.IsActive ||
			RalroRoSingleton<MissionsGUI>.Instance.IsActive ||
			RalroRoSingleton<StoryGUI>.Instance.IsActive ||
			RalroRoSingleton<SmithGUI>.Instance.IsActive ||
			RalroRoSingleton<MainMenuAnimationController>.Instance.isThrowing ||
			TinyData.IsTutorialCompleted(2) == false
			
			)
		{
			return;
		}

		if (Input.GetMouseButtonDown(0)) 
		{
			startTime = Time.time;
			startSwipePoint = Input.mousePosition; 
			swipeHandled = false;
		}

		// Release ends the swipe and reactivates the UI input module that a swipe may have
		// deactivated.
		if (Input.GetMouseButtonUp(0))
		{
			currentTime = 0;
			swipeHandled = true;
			UnityEngine.EventSystems.EventSystem.current.currentInputModule.ActivateModule();
		}
		else if (Input.GetMouseButton(0))
		{
			currentTime = Time.time;
			currentSwipePoint = Input.mousePosition; 

			if (swipeHandled == false)
			 if (startTime < currentTime)
			{
				// A drag from (300,200) to (220,210) travels about 80.6 pixels, over 50, with
				// normalized x about -0.99, so on the characters view it goes to the smith.
				var swipe = (currentSwipePoint - startSwipePoint);
				var swipeDistance = swipe.magnitude;

				if (swipeDistance > swipeThreshold)
				{
					// The UI input module stays deactivated from here until the button is
					// released.
					UnityEngine.EventSystems.EventSystem.current.currentInputModule.DeactivateModule();
					swipedistance = swipe.normalized;

					// swipeHandled stops a second switch within the same drag; a mostly vertical
					// swipe, with x between -0.5 and 0.5, switches nothing.
					if (swipedistance.x < -0.5f && RalroRoSingleton<MenuCamera>.Instance.LookAt == MenuCamera.LookAtTypeEnum.Characters)
					{
						swipeHandled = true;
						GotoSmith();
					}

					if (swipedistance.x > 0.5f && RalroRoSingleton<MenuCamera>.Instance.LookAt == MenuCamera.LookAtTypeEnum.BlackSmith)
					{
						swipeHandled = true;
						GotoCharacters();
					}
				}
			}

		}
	}


}
