/*
 * Generic singleton base for compensation dialogs. Initialize shows the panel, clears any earlier
 * YesAction and arms the dialog. The yes button then runs the subclass's OnCompensation, then the
 * caller's YesAction, then hides the panel. Inactivate disarms the dialog without hiding it.
 */
using UnityEngine;
using System;

/// <summary>
/// Use this class for only compensation
/// </summary>
public class CompensationGUIBase<T> : RalroRoSingleton<T> where T : CompensationGUIBase<T>
{
    public int CanvasLayer = 200;

    public Canvas DefaultCanvas;

    [NonSerialized, HideInInspector]
    public Canvas CurrentCanvas;
    
    public Action YesAction;

    public bool IsActive;

    public override void OnSingletonInitComplete()
    {
        base.OnSingletonInitComplete();

        CurrentCanvas = DefaultCanvas;

        if (CurrentCanvas == null)
        {
            CurrentCanvas = OverlayCanvas.Get(CanvasLayer, false, true, 1366, 768);
        }

        cachedTransform.SetParent(CurrentCanvas.transform, false);
    }

    public void Initialize()
    {
        cachedGameObject.SetActive(true);

        YesAction = null;

        IsActive = true;
    }

    public void Inactivate()
    {
        IsActive = false;
    }

    public virtual void Draw()
    {

    }

    public void OnYesButton()
    {
        // While the dialog is disarmed, a press returns here, so neither OnCompensation nor
        // YesAction runs.
        if (!IsActive)
            return;

        OnCompensation();

        if (YesAction != null)
        {
            YesAction();
        }

        Hide();
    }

    public virtual void OnCompensation()
    {

    }

    public void Hide()
    {
        cachedGameObject.SetActive(false);
    }
}
