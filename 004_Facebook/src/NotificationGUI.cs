/*
 * Shows a short toast text on the overlay canvas with a positive or negative background, and hides
 * it after Duration through a cancelable scheduled action.
 */
using System;
using RalroRo.Attributes;
using RalroRo.Extensions;
using UnityEngine;
using UnityEngine.UI;

[RalroRoSingleton(LoadFromPrefab = true, PrefabName = "GUI/NotificationGUI")]
public class NotificationGUI : RalroRoSingleton<NotificationGUI>
{
    public Text Text;
    public HerpElement Content;
    public Image BasePanel;
    public Sprite Positive;
    public Sprite Negative;
    public float Duration;
    
    private ActionManagment.JobCancellationToken HideToken;

    protected Canvas mainCanvas;
    
    protected Canvas MainCanvas {
        get {
            if (mainCanvas == null) {
                mainCanvas = OverlayCanvas.DefaultCanvas;
            }
            return mainCanvas;
        }
    }
    
    /// <summary>
    /// Static delegate receiving the instance, so each scheduling creates no closure.
    /// </summary>
    private static Action<object> HideAction = o => (o as NotificationGUI).Hide();
    
    public static void DisplayText (string text, bool positive = false) {
        Instance.displayText(text, positive);
    }

    private void displayText (string text, bool positive) {
        cachedTransform.SetParent(MainCanvas.transform, false);
        BasePanel.sprite = positive ? Positive : Negative;
        Show(text);
    }
    
    private void Hide() {
        Content.hide(runner);
    }

    /// <summary>
    /// One continuous runner shared by every show and hide; OnDisable stops it.
    /// </summary>
    private static ActionTweenRunner runner = new ActionTweenRunner { continuous = true };
    private void Show(string text) {
        Text.text = text;
        Content.show(runner);
        // Cancelling the pending hide before scheduling a new one gives each new message a full
        // Duration on screen.
        HideToken.Cancel();
        HideToken = ActionManagment.ActionManager.CancelableAction(HideAction, this, Duration);
    }
    
    public void OnDisable () {
        HideToken.Cancel();
        if (runner != null) {
            runner.Stop();
        }
    }
}
