/*
 * Shows lifetime shooting stats. Show starts the menu blur and counts hits and arrows across every
 * level stat of each completed level, then writes the counts as text and the ratio as a fill and a
 * one-decimal percentage. Hide stops the blur.
 */
using UnityEngine.UI;
using RalroRo.Attributes;
using System.Linq;

[RalroRoSingleton(LoadFromPrefab = true, PrefabName = "GUI/Menu/StatGUI")]
public class StatGUI : FadeableGUI<StatGUI>
{
    public Text TotalShotFiredText;
    public Text HitRatioText;
    public Image ProgressBar;
    public Text ProgressBarText;

    protected override int Layer
    {
        get
        {
            return 51;
        }
    }

    public void Show(System.Action onHide = null)
    {
        RalroRoSingleton<MainMenuControl>.Instance.StartBlurEffect();
        InitializeGUI();
        base.show(onHide);
    }

    public void InitializeGUI()
    {
        int totalHits = TinyData.Instance.CompletedLevels.Sum((p) => p.LevelStats.Sum((s) => s.ArrowsStats.Count((a) => a.DidHit)));
        int totalShots = TinyData.Instance.CompletedLevels.Sum((p) => p.LevelStats.Sum((s) => s.ArrowsStats.Count));

        float progress = 0f;

        // With no shots the ratio stays 0 instead of dividing by zero. For example, 45 hits out of
        // 60 shots give a fill of 0.75 and the text "75.0%".
        if (totalShots > 0)
        {
            progress = (float)totalHits / totalShots;
        }

        HitRatioText.text = totalHits.ToString();
        TotalShotFiredText.text = totalShots.ToString();
        ProgressBar.fillAmount = progress;
        ProgressBarText.text = progress.ToString("0.0%");
    }

    public void Hide()
    {
        RalroRoSingleton<MainMenuControl>.Instance.StopBlurEffect();
        base.hide();
    }
}
