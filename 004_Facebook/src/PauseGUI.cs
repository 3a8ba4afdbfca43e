/*
 * Pause menu whose buttons hand off to GameControl, OptionsGUI and GamePauseGUI. On each
 * successful show it hides the Smith button and narrows the row spacing to 30 until the first
 * tutorial is completed.
 */
using UnityEngine;
using UnityEngine.UI;

[RalroRo.Attributes.RalroRoSingleton(LoadFromPrefab = true, PrefabName = "GUI/Menu/PauseGUI")]
public class PauseGUI : FadeableGUI<PauseGUI>
{
    public HorizontalLayoutGroup Horizontal;
    public GameObject Smith;
    private float? defaultSpacing;

    protected override int Layer { get { return 5; } }

    protected override bool show(System.Action onHide = null)
    {
        bool shown = base.show(onHide);
        // The layout's own spacing is captured on the first successful show, before it can be
        // overwritten with 30, so later shows can restore it.
        if (shown && defaultSpacing == null)
            defaultSpacing = Horizontal.spacing;
        if (shown && !TinyData.IsFirstTutorialCompleted)
        {
            Horizontal.spacing = 30;
            Smith.SetActive(false);
        }
        else if (shown)
        {
            Horizontal.spacing = defaultSpacing.Value;
            Smith.SetActive(true);
        }
        return shown;
    }

    public void OnMenuButton()
    {
        GameControl.Menu();
    }

    public void OnOptionsButton()
    {
        OptionsGUI.Show();
    }

    public void OnRestartButton()
    {
        GameControl.Restart();
    }

    public void OnCloseButton()
    {
        GamePauseGUI.Instance.OnPauseButtonPressed();
    }
    
    public void OnSmithButton()
    {
        GameControl.Smith();
    }
}
