/*
 * Experience panel showing the level, XP earned within the current level and a progress bar; Show
 * starts the menu blur, fills the fields and fades in, and Hide stops the blur.
 */
using RalroRo.Attributes;
using System;
using UnityEngine;
using UnityEngine.UI;

[RalroRoSingleton(LoadFromPrefab = true, PrefabName ="GUI/Menu/ExperienceGUI")]
public class ExperienceGUI : FadeableGUI<ExperienceGUI>
{
    public Text LevelText;

    public Text CurrentXPText;

    public Text NextLevelText;

    public Image ProgressBar;

    protected override int Layer
    {
        get
        {
            return 50;
        }
    }

    public void Show(Action onHide = null)
    {
        RalroRoSingleton<MainMenuControl>.Instance.StartBlurEffect();
        this.InitializeGUI();
        show(onHide);
    }

    public void InitializeGUI()
    {
        LevelText.text = TinyData.CurrentLevelString;
        var xpForLevel = TinyData.XPForLevel(TinyData.CurrentLevel);
        var iter = 0;
        // XP from earlier levels is subtracted: with 250 XP at level 2, TotalXPForLevel(1) = 200
        // and XPForLevel(2) = 100, the text shows 50 of 100 and the bar fills 0.5; level 0
        // subtracts nothing.
        if (TinyData.CurrentLevel > 0)
            iter = TinyData.TotalXPForLevel(TinyData.CurrentLevel - 1);

        var currentXP = TinyData.Instance.XP - iter;
        CurrentXPText.text = currentXP.ToString();
        NextLevelText.text = xpForLevel.ToString();
        ProgressBar.fillAmount = (float)currentXP/xpForLevel;
    }

    public void Hide()
    {
        RalroRoSingleton<MainMenuControl>.Instance.StopBlurEffect();
        hide();
    }
}
