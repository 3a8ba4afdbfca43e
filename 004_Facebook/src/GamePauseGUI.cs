/*
 * Pause-button panel on canvas layer 8. Its hide only runs hideAction, so the panel stays up. A
 * button press does nothing while PauseGUI is transitioning. Otherwise it toggles game pause,
 * shows or hides PauseGUI, and sets the icon to match the new pause state.
 */
using RalroRo.Attributes;
using UnityEngine;
using UnityEngine.UI;

[RalroRoSingleton(LoadFromPrefab =true, PrefabName = "GUI/Game/GamePauseGUI")]
public class GamePauseGUI : FadeableGUI<GamePauseGUI>
{
    public ImageSwitcher Pause;

    protected override int Layer => 8;

    protected override bool hide() {
        if (hideAction != null) {
            hideAction();
        }
        return true;
    }

    public void OnPauseButtonPressed() {
        if (PauseGUI.Instance.IsTransitioning) { return; }
        if (GameManager.IsPaused) {
            GameManager.Resume();
            PauseGUI.Hide();
        } else {
            GameManager.Pause();
            PauseGUI.Show();
        }
        Pause.IsOn = GameManager.IsPaused;
    }
}
