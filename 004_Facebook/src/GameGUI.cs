/*
 * In-game HUD panel drawn on canvas layer 3. Its hide override only runs hideAction and leaves the
 * panel shown and active. HideGroup stops both IngameGUI ability controls before the base fade.
 * The kill-cam methods swap the visible HUD for KillCamGUI and stop or restart those abilities to
 * match.
 */
using RalroRo;
using RalroRo.Attributes;
using UnityEngine;

[RalroRoSingleton(LoadFromPrefab =true, PrefabName = "GUI/Game/GameGUI")]
public class GameGUI : FadeableGUI<GameGUI>
{
    protected override int Layer => 3;

    [SerializeField]
    public GameObject KillCamGUI;
    
    /// <summary>
    /// IsActive stays true, so a later show is refused until forcehide runs.
    /// </summary>
    protected override bool hide() {
        if (hideAction != null) {
            hideAction();
        }
        return true;
    }

    public override void HideGroup() {
        IngameGUI.Instance.TarAbility.ForceStop();
        IngameGUI.Instance.SpecialAbility.ForceStop();
        base.HideGroup();
    }

    public void SetKillCamGUIEnabled(bool enabled) {
        // Exactly one of the in-game HUD and the kill-cam HUD is active after this call.
        IngameGUI.Instance.SetActive(!enabled);
        KillCamGUI.SetActive(enabled);
        if (!enabled) {
            IngameGUI.Instance.TarAbility.ForceStart();
            IngameGUI.Instance.SpecialAbility.ForceStart();
        } else {
            IngameGUI.Instance.TarAbility.ForceStop();
            IngameGUI.Instance.SpecialAbility.ForceStop();
        }
    }
    public void ForceStopKillCam() {
        SetKillCamGUIEnabled(false);
        GameControl.ForceStopKillCam();
    }

    /// <summary>
    /// Acts only while the group tween runs: it stops the tween and snaps the alpha to 1.
    /// </summary>
    internal void ForceShow() {
        if (GroupFadeRunner.isRunning) {
            GroupFadeRunner.Stop();
            if (Group != null) {
                Group.alpha = 1f;
            }
        }
    }
}
