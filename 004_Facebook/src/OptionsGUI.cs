/*
 * Shows the options panel, reloads its sliders and tick marks from TinyData.Instance on every
 * show, and writes each change back to TinyData and saves at once. Volume changes also go to
 * AudioManager, and the parallax toggle also goes to ParallaxCamera. The credits button registers
 * a per-update callback with ActionManager that scrolls the Credits rect upward until it has
 * passed the top, then hides the panel. The token from that registration is kept in
 * OnScollUpdateToken and cancelled when the scroll ends or when the credits fade out with the
 * panel.
 */
using ActionManagment;
using UnityEngine;
using UnityEngine.UI;

[RalroRo.Attributes.RalroRoSingleton(LoadFromPrefab = true, PrefabName = "GUI/Menu/OptionsGUI")]
public class OptionsGUI : FadeableGUI<OptionsGUI>
{
    public JobCancellationToken OnScollUpdateToken;

    public GameObject BloodModeTick;
    public GameObject ParallaxTick;
    public GameObject InvertControlTick;

    public Slider MusicSlider;
    public Text MusicValue;

    public Slider SoundSlider;
    public Text SoundValue;

    public Slider SensitivitySlider;
    public Text SliderValue;

    public RectTransform Credits;
    public float CreditsSpeed;

    public RectTransform Panel;
    public float[] PanelHeights;

    public RectTransform CreditsButton;
    public float[] CreditsX;

    public GameObject GameCenter;
    public Text GameCenterWarning;
    public Text DebugText;

    public CanvasGroup CreditsGroup;
    
    /// <summary>
    /// Scroll progress of the credits: 0 when they start below the panel and 1 once they have left
    /// the top. InitPanel resets it on every show.
    /// </summary>
    private float currentDelta;
    
    /// <summary>
    /// One shared delegate for ActionManager.OnUpdate. The panel is passed in as the state object
    /// and cast back, so registering needs no lambda per instance.
    /// </summary>
    public static System.Action<object, float> OnScrollUpdateAction = (o, f) =>
    {
        (o as OptionsGUI).OnScrollUpdate(f);
    };

    private void InitPanel()
    {
        MusicSlider.value = TinyData.Instance.Music;
        MusicValue.text = TinyData.Instance.MusicFormatted;

        SoundSlider.value = TinyData.Instance.Sound;
        SoundValue.text = TinyData.Instance.SoundFormatted;

        SensitivitySlider.value = TinyData.Instance.Sensitivity;
        SliderValue.text = TinyData.Instance.SensitivityFormatted;

        ParallaxTick.SetActive(!TinyData.Instance.Parallax);
        InvertControlTick.SetActive(TinyData.Instance.InvertControl);
        BloodModeTick.SetActive(TinyData.Instance.BloodMode);

        // Credit area
        Credits.anchorMin = new Vector2(0, 0f);
        // Both anchors sit on the bottom edge and the pivot is top-right, so the credits start
        // just below the visible area. This is the currentDelta = 0 position used by
        // OnScrollUpdate.
        Credits.anchorMax = new Vector2(1f, 0);
        Credits.pivot = Vector2.one;

        CreditsGroup.alpha = 1;
        currentDelta = 0;

        // Index 0 is the signed-in layout and index 1 is the signed-out layout with the GameCenter
        // prompt, so PanelHeights and CreditsX each need at least two entries.
        int index = GameCenterProxy.IsAuthenticated ? 0 : 1;
        GameCenter.SetActive(!GameCenterProxy.IsAuthenticated);
        Panel.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, PanelHeights[index]);
        CreditsButton.anchoredPosition = CreditsButton.anchoredPosition.SetX(CreditsX[index]); ;

        if (!GameCenterProxy.IsAuthenticated)
        {
            GameCenterWarning.text = LanguageManager.GetFormat("sign_in_warning", GameCenterProxy.ProviderName, GameCenterProxy.DeviceType);
        }
    }

    protected override bool show(System.Action onHide = null)
    {
        if (!base.show(onHide))
        {
            return false;
        }
        InitPanel();
        return true;
    }
    
    public void OnGameCenterLogInButton()
    {
        // Reruns InitPanel when Login invokes the callback, so the sign-in prompt, the panel
        // height and the credits button position follow the new authentication state.
        TinyCloud.Login(() => InitPanel());
    }
    
    public void OnMusicChanged(float value)
    {
        TinyData.Instance.Music = value;
        MusicValue.text = TinyData.Instance.MusicFormatted;

        AudioManager.MusicVolume = value;
        TinyData.Save();
    }
    
    public void OnSoundChanged(float value)
    {
        TinyData.Instance.Sound = value;
        SoundValue.text = TinyData.Instance.SoundFormatted;

        AudioManager.SoundEffectsVolume = value;
        TinyData.Save();
    }

    public void OnBloodModeButton()
    {
        TinyData.Instance.BloodMode = !TinyData.Instance.BloodMode;
        BloodModeTick.SetActive(TinyData.Instance.BloodMode);
        TinyData.Save();
    }

    public void OnParallaxButton()
    {
        TinyData.Instance.Parallax = !TinyData.Instance.Parallax;
        ParallaxCamera.DisableParallax = !TinyData.Instance.Parallax;
        ParallaxTick.SetActive(!TinyData.Instance.Parallax);
        TinyData.Save();
    }
    
    public void OnInvertControlButton()
    {
        TinyData.Instance.InvertControl = !TinyData.Instance.InvertControl;
        InvertControlTick.SetActive(TinyData.Instance.InvertControl);
        TinyData.Save();
    }

    public void OnSensitivityChanged(float value)
    {
        TinyData.Instance.Sensitivity = value;
        SliderValue.text = TinyData.Instance.SensitivityFormatted;
        TinyData.Save();
    }

    public void OnHideButton()
    {
        // While the credits are showing, their group fades along with the panel, and at the end of
        // the fade they are deactivated and the scroll is cancelled. Otherwise both callbacks are
        // cleared, so ones set by an earlier hide do not run.
        if (Credits.gameObject.activeInHierarchy)
        {
            this.FadeDownCallback = FadeCredits;
            this.FadeDownEndCallback = FadeCreditsEnd;
        } else
        {
            this.FadeDownCallback = null;
            this.FadeDownEndCallback = null;
        }

        hide();
    }

    private void FadeCredits(float f)
    {
        CreditsGroup.alpha = f;
    }

    private void FadeCreditsEnd()
    {
        Credits.gameObject.SetActive(false);
        OnScollUpdateToken.Cancel();
    }
    
    public void OnCreditsButton()
    {
        Herps[0].hide();
        Credits.gameObject.SetActive(true);
        OnScollUpdateToken = ActionManager.OnUpdate(OnScrollUpdateAction, this, true);
    }

    private void OnScrollUpdate(float f)
    {
        // Example: CreditsSpeed 0.5 and f 0.02 add 0.01 per update, so the scroll ends after 100
        // updates. The anchors move from bottom to top while the pivot's y goes from 1 to 0, which
        // carries the credits from just below the bottom edge to just above the top.
        currentDelta += f * CreditsSpeed;
        Credits.anchorMin = new Vector2(0, currentDelta);
        Credits.anchorMax = new Vector2(1f, currentDelta);
        Credits.pivot = new Vector2(1f, 1 - currentDelta);
        
        if (currentDelta >= 1)
        {
            hide();
            OnScollUpdateToken.Cancel();
        }
    }

    public void OnUnlockAllLevels()
    {
        // Pads CompletedLevels up to 72 entries, then sets three stars on the first 72. A shorter
        // or longer list therefore ends with every level up to 72 at full stars.
        while (TinyData.Instance.CompletedLevels.Count < 72)
        {
            TinyData.Instance.CompletedLevels.Add(new CompletedLevel() { StarCount = 3 });
        }

        for (int i = 0; i < 72; i++)
        {
            TinyData.Instance.CompletedLevels[i].StarCount = 3;
        }

        TinyData.ResetTutorials();

        for (int i = 0; i < 50; i++)
        {
            TinyData.MarkTutorialCompleted(i);
        }

        TinyData.Instance.XP = 100000;
        TinyData.Save();

        NotificationGUI.DisplayText(LanguageManager.Get("All features unlocked!"), true);
    }

    public void ResetProgress()
    {
        TinyData data = new TinyData();
        data.OnCreateNew();
        StorageManager.Set<TinyData>(data, firstPersistent: true);
        TinyData.RecacheInstance();

        NotificationGUI.DisplayText(LanguageManager.Get("Progress reset successful!"), true);
    }
}
