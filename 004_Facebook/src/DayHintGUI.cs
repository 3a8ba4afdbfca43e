/*
 * Shows the day-number hint before a level starts. show sets the day text, runs the base fade-in
 * after a delay of 1 and schedules Hide after TextDelay + 1 + 1 / Herp.Speed; with TextDelay 2 and
 * Speed 0.5 that is 2 + 1 + 2 = 5. hide hides the first herp element and, after 1 / Herp.Speed,
 * starts the game.
 */
using ActionManagment;
using RalroRo.Attributes;
using UnityEngine;
using UnityEngine.UI;

[RalroRoSingleton(LoadFromPrefab = true, PrefabName = "GUI/Game/DayHintGUI")]
public class DayHintGUI : FadeableGUI<DayHintGUI>
{
    public Text DayText;

    public Text DayHint;

    public float TextDelay;

    public HerpElement Herp;

    protected override int Layer
    {
        get
        {
            return 5;
        }
    }

    private JobCancellationToken ShowToken;

    private JobCancellationToken HideToken;

    private JobCancellationToken ContinueToken;

    protected override bool HeightMatch
    {
        get
        {
            return true;
        }
    }

    protected override bool show(System.Action onHide = null)
    {
        DayText.text = string.Format(LanguageManager.Get("level_selector_day_format"), LanguageManager.Get("level_selector_day"), TinyData.Instance.SelectedLevelBySetting + 1);
        ShowToken = ActionManager.CancelableAction(() => base.show(onHide), 1, true);
        HideToken = ActionManager.CancelableAction(() => FadeableGUI<DayHintGUI>.Hide(), TextDelay + 1f + 1f / Herp.Speed, false);
        return true;
    }

    protected override bool hide()
    {
        Herps[0].hide();
        ContinueToken = ActionManager.CancelableAction(() => BaseSingleton<GameControl>.Instance.InitializeGame(), 1f / Herp.Speed, true);
        return true;
    }

    /// <summary>
    /// All three scheduled calls are cancelled on disable so none fires after the hint is gone.
    /// </summary>
    public override void OnDisable()
    {
        base.OnDisable();
        ShowToken.Cancel();
        HideToken.Cancel();
        ContinueToken.Cancel();
    }
}
