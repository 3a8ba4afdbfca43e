/*
 * Controls the main-menu buttons: the Smith button, the button back to the characters page, the
 * start-level button, and the bottom panel holding options, missions and achievements.
 * currentPanel records whether the characters page or the Smith page is open, and HideAll and
 * ShowAll use it to choose which buttons to animate. Tutorial progress stored in TinyData gates
 * the Smith and menu buttons. Show attaches the object to a canvas before anything is displayed.
 * The panel button handlers hide this menu, start a blur, and pass the opened panel a close
 * callback that stops the blur and, for missions and achievements, brings MenuStatGUI back.
 */
using RalroRo.Attributes;
using System;
using UnityEngine;
using UnityEngine.UI;

//------------------------------------------------------------------------------
// Summary : Main menu buttons.
//------------------------------------------------------------------------------
[RalroRoSingleton(LoadFromPrefab = true, PrefabName = "GUI/Menu/MenuGUI")]
public class MenuGUI : RalroRoSingleton<MenuGUI>
{
	/// <summary>
	/// Values stored in currentPanel. Any value other than ID_SMITH is treated as the characters
	/// page.
	/// </summary>
	private const int ID_CHARACTERS = 0;
	private const int ID_SMITH		= 1;

	private int currentPanel;

	public Canvas DefaultCanvas;
	private Canvas m_canvas;
	/// <summary>
	/// Resolved lazily: DefaultCanvas is used when assigned, otherwise a screen-space canvas from
	/// ScreenSpaceCanvas. The result is cached and looked up again only if it compares equal to
	/// null, which in Unity includes a destroyed object.
	/// </summary>
	protected Canvas GUICanvas
	{
		get
		{
			if (m_canvas == null && DefaultCanvas != null)
			{
				m_canvas = DefaultCanvas;
			}
			if (m_canvas == null)
			{
				m_canvas = ScreenSpaceCanvas.Get(80, false);
			}
			return m_canvas;
		}
	}


	public GameObject	 MenuButton;
	public HerpElement	 MenuHerp;

	public GameObject    SmithButton;
	public HerpElement   SmithHerp;

	public GameObject	 NextButton;
	public HerpElement	 NextHerp;
	public Image         NextImage;
	public Text          NextText;

    public MenuMover	 BottomPanel;

	//------------------------------------------------------------------------------
	// Summary : Main menu page.
	//------------------------------------------------------------------------------
	public static void Show(bool	isSmithOpened)
	{
		SetCanvas();

		Instance.currentPanel = isSmithOpened ? ID_SMITH : ID_CHARACTERS;
		ShowAll();
	}

	//------------------------------------------------------------------------------
	// Summary : Hide buttons.
	//------------------------------------------------------------------------------
	public static void HideAll()
	{
		// On the Smith page, the menu and Smith buttons are up. On the characters page, the bottom
		// panel and the Smith button form the menu content.
		if (Instance.currentPanel == ID_SMITH)
		{
			Instance.MenuHerp.hide();
			Instance.SmithHerp.hide();
		}
		else
		{
			Instance.HideMenuContent();
		}
		Instance.NextHerp.hide();
	}

	//------------------------------------------------------------------------------
	// Summary : Show buttons.
	//------------------------------------------------------------------------------
	public static void ShowAll()
	{
		// Menu content is shown before the tutorial check below, so on the characters page the
		// bottom panel appears even while tutorials 0 and 1 are unfinished.
		if (Instance.currentPanel != ID_SMITH)
		{
			Instance.ShowMenuContent();
		}

		// If Tutorial is still going on don't show this buttons
		if (!TinyData.IsTutorialCompleted(0) ||
			!TinyData.IsTutorialCompleted(1))
			return;

		if (Instance.currentPanel == ID_SMITH)
		{
			Instance.MenuHerp.show();
			Instance.SmithHerp.show();
		}
		else
		{
			if (TinyData.IsTutorialCompleted(2))
				Instance.SmithHerp.show();
		}

		// The start-level button stays hidden here. ShowStartGame brings it up separately.
		Instance.NextHerp.hide();
	}

	//------------------------------------------------------------------------------
	// Summary : Show bottom panel's buttons.
	//------------------------------------------------------------------------------
	public void ShowMenuContent()
	{
		// Show  Mission, Options, Achievements
		Instance.BottomPanel.Close();

		// Close moves the bottom panel to its closed anchor and enables its open input field,
		// rather than moving it to the hidden anchor.
		if (TinyData.IsTutorialCompleted(2))
			Instance.SmithHerp.show();
	}

	//------------------------------------------------------------------------------
	// Summary : Hide bottom panel's buttons.
	//------------------------------------------------------------------------------
	private void HideMenuContent()
	{
		// Hide Mission, Options, Achievements
		Instance.BottomPanel.Hide();

		// Hide Smith from layout, main menu shown
		Instance.SmithHerp.hide();
	}

	//------------------------------------------------------------------------------
	// Summary : Attach to main canvas required for GUI.
	//------------------------------------------------------------------------------
	private static void SetCanvas()
	{
		// Passing false keeps the local position, rotation and scale, so the prefab's layout holds
		// relative to the new canvas.
		Instance.cachedTransform.SetParent(Instance.GUICanvas.transform, false);
	}

	//------------------------------------------------------------------------------
	// Summary : Main menu icon button.
	//------------------------------------------------------------------------------
	public void OnSmithButton()
	{
		// Set clicked button  idle
		UnityEngine.EventSystems.EventSystem.current.currentInputModule.DeactivateModule();
		UnityEngine.EventSystems.EventSystem.current.currentInputModule.ActivateModule();

		// When the camera already faces the blacksmith, the click opens the Smith directly.
		// Otherwise the last level is selected before the camera moves there.
		if (MenuCamera.Instance.LookAt == MenuCamera.LookAtTypeEnum.BlackSmith)
		{
			MainMenuControl.Instance.OpenSmith();
		}
		else
		{
			TinyData.SelectLastLevel();
			MainMenuControl.Instance.GotoSmith();
		}
	}

	//------------------------------------------------------------------------------
	// Summary : Main menu icon button.
	//------------------------------------------------------------------------------
	public void OnMenuButton()
	{
		// Set clicked button  idle
		UnityEngine.EventSystems.EventSystem.current.currentInputModule.DeactivateModule();
		UnityEngine.EventSystems.EventSystem.current.currentInputModule.ActivateModule();

		// Set before the transition, so a later ShowAll or HideAll treats the characters page as
		// current.
		currentPanel = ID_CHARACTERS;

		SmithGUI.Hide();
		MainMenuControl.Instance.GotoCharacters();
	}

	//------------------------------------------------------------------------------
	// Summary : Open Smith page.
	//------------------------------------------------------------------------------
	internal static void ShowSmith()
	{
		// Marks the Smith page first, so HideAll afterwards hides the menu and Smith buttons
		// instead of the bottom panel.
		Instance.currentPanel = ID_SMITH;
		Instance.HideMenuContent();
		Instance.MenuHerp.show();
		Instance.SmithHerp.show();
	}

	//------------------------------------------------------------------------------
	// Summary : Open Character page.
	//------------------------------------------------------------------------------
	internal static void ShowMenu()
	{
		Instance.currentPanel = ID_CHARACTERS;
		Instance.MenuHerp.hide();
		Instance.ShowMenuContent();
		Instance.NextHerp.hide();

		// ShowMenuContent has already shown Smith when tutorial 2 is done, so this only covers the
		// other case.
		if (!TinyData.IsTutorialCompleted(2))
			Instance.SmithHerp.hide();
	}

	//------------------------------------------------------------------------------
	// Summary : Show start level button.
	//------------------------------------------------------------------------------
	internal static void ShowStartGame()
	{
		Instance.SmithHerp.hide();
		Instance.NextHerp.show();

		// The level index is zero-based but displayed one-based. For example,
		// SelectedLevelBySetting 4 appears as day 5 through the localized format.
		Instance.NextText.text = String.Format(LanguageManager.Get("level_selector_day_format"),
										  LanguageManager.Get("level_selector_day"),
										  TinyData.Instance.SelectedLevelBySetting + 1);

		Instance.NextImage.sprite = ScriptableObjectBase<Images>.Instance.GetSpriteForLevel(TinyData.Instance.SelectedSetting,
		                                                                                    TinyData.Instance.SelectedLevelBySetting);
	}

	//------------------------------------------------------------------------------
	// Summary : Hide start level button.
	//------------------------------------------------------------------------------
	internal static void HideStartGame()
	{
		Instance.NextHerp.hide();
	}

	//------------------------------------------------------------------------------
	// Summary : Start level button action.
	//------------------------------------------------------------------------------
	public void OnStartGame()
	{
		// In tutorials 2 and 5, the first arrow type is topped up to the maximum for the current
		// bow. With a maximum of 10 and 3 in stock, 7 are added; if stock is already at or above
		// the maximum, Max clamps the addition to 0.
		if (TutorialManager.ActiveTutorialID == 2 ||
		    TutorialManager.ActiveTutorialID == 5)
		{
			// Give one more arrow, incase standard bow is selected
			TinyData.Instance.Arrows[0].Quantity += Mathf.Max(TinyData.Instance.Arrows[0].MaxQuantityByCurrentBow - TinyData.Instance.Arrows[0].Quantity, 0);
		}

		// The level can start if the first arrow type has stock, or if any selected slot holds a
		// type with stock. Slots holding -1 are skipped, and the loop stops as soon as an arrow
		// type with stock is found.
		bool thereAreArrows = TinyData.Instance.Arrows[0].Quantity > 0;
		for (int i = 0; !thereAreArrows && i < TinyData.Instance.SelectedArrows.Length; i++)
		{
			if (TinyData.Instance.SelectedArrows[i] > -1)
			{
				thereAreArrows |= TinyData.Instance.Arrows.Find(p => p.InternalType == TinyData.Instance.SelectedArrows[i]).Quantity > 0;
			}
		}

		if (thereAreArrows)
		{
			// A click during a load in progress is ignored, so the level is not loaded twice.
			if (LoadingHandler.IsLoading)
				return;

			GameManager.LoadLevel(TinyData.NextSceneName, 0, null, true);
		}
		else
		{
			// Spawn a notification box
			NotificationGUI.DisplayText(LanguageManager.Get("no_normal_arrow"), false);
		}
	}

	//------------------------------------------------------------------------------
	// Summary : Options button action ,
	//           will show option panel on hide panel.
	//------------------------------------------------------------------------------
	public void OnOptionsButton()
	{
		// Hide menu gui
		HideAll();

		// StopBlurEffect is handed to OptionsGUI as its close callback, so the blur ends when the
		// options panel closes.
		MainMenuControl.Instance.StartBlurEffect();

		// Show option gui
		OptionsGUI.Show(MainMenuControl.Instance.StopBlurEffect);
	}

	//------------------------------------------------------------------------------
	// Summary : Achievement button action ,
	//           will show achievement panel on hide panel.
	//------------------------------------------------------------------------------
	public void OnAchievementsButton()
	{
		// The stats panel is hidden along with the menu, and shown again with true in the close
		// callback when the blur stops.
		MenuStatGUI.Hide();
		// Hide menu gui
		HideAll();

		MainMenuControl.Instance.StartBlurEffect();

		AchievementsGUI.Show(() =>
			{
				MenuStatGUI.Show(true);
				MainMenuControl.Instance.StopBlurEffect();
			});
	}

	//------------------------------------------------------------------------------
	// Summary : Mission button action ,
	//           will show mission panel on hide panel.
	//------------------------------------------------------------------------------
	public void OnMissionsButton()
	{
		// Same sequence as the achievements button, but opening the missions panel.
		MenuStatGUI.Hide();
		// Hide menu gui
		HideAll();

		MainMenuControl.Instance.StartBlurEffect();

		MissionsGUI.Show(() =>
			{
				MenuStatGUI.Show(true);
				MainMenuControl.Instance.StopBlurEffect();
			});
	}
}
