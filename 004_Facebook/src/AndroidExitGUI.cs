/*
 * Modal exit-confirmation panel loaded from a prefab as a singleton. After init it parents itself
 * under a canvas. Show pauses the game by setting the time scale to zero and activates the panel,
 * and Hide restores the saved scale. Show must run before Hide, because Hide restores whatever
 * value TimeScaleBefore last captured.
 */
using UnityEngine;
using System;
using RalroRo.Attributes;

[RalroRoSingletonAttribute(LoadFromPrefab = true, PrefabName = "GUI/AndroidExitGUI")]
public class AndroidExitGUI : RalroRoSingleton<AndroidExitGUI>
{
    public int CanvasLayer = 20000;

    public Canvas DefaultCanvas;

    [NonSerialized, HideInInspector]
    public Canvas CurrentCanvas;

    public Action CancelAction;

    public Action YesAction;

    float TimeScaleBefore;

    public override void OnSingletonInitComplete()
    {
        base.OnSingletonInitComplete();

        CurrentCanvas = DefaultCanvas;

        if (CurrentCanvas == null)
        {
            // With no canvas assigned in the inspector, it falls back to an overlay canvas at
            // CanvasLayer.
            CurrentCanvas = OverlayCanvas.Get(CanvasLayer, false, true);
        }

        cachedTransform.SetParent(CurrentCanvas.transform, false);
    }

    public void Show()
    {
        TimeScaleBefore = Time.timeScale;

        Time.timeScale = 0;

        cachedGameObject.SetActive(true);

        // ignoreParentGroups keeps the panel clickable even when an outer CanvasGroup blocks
        // interaction.
        CanvasGroup group = CurrentCanvas.GetComponent<CanvasGroup>();

        if (group != null)
        {
            group.interactable = true;
            group.ignoreParentGroups = true;
        }
    }

    public void OnCancelButton()
    {
        Hide();
    }

    public void OnYesButton()
    {
        Application.Quit();

        Hide();
    }

    public void Hide()
    {
        cachedGameObject.SetActive(false);
        Time.timeScale = TimeScaleBefore;
    }
}
