/*
 * Base singleton for screen panels that are shown and hidden with an optional CanvasGroup alpha
 * tween and an optional dark backdrop tween. Show runs Init and then show(), which turns the panel
 * on, scales it to 1 through State, moves it under a lazily acquired canvas, fades the group in,
 * shows each HerpElement and starts the darkness fade-in. hide() marks the panel inactive, fades
 * or disables the group and runs StopFade. When StopFade's tween ends, it turns off the canvas and
 * backdrop, scales the panel to zero and runs fadeAction. While a darkness tween runs,
 * isTransitioning makes show and hide return false.
 */
using System;

using RalroRo;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

public class FadeableGUI<T> : RalroRoSingleton<T> where T : FadeableGUI<T> {
    //Editor fields
    [SerializeField]
    bool m_State;

    //Normal fields
    public Image Darkness;
    public HerpElement[] Herps;
    public Action<float> FadeUpCallback;
    public Action<float> FadeDownCallback;
    public Action FadeDownEndCallback;

    /// <summary>
    /// hideAction holds the onHide passed to show and is run by hide and forcehide. fadeAction runs
    /// when the darkness fade-out ends, and in forcehide when Darkness is set.
    /// </summary>
    protected Action hideAction;
    protected Action fadeAction;

    /// <summary>
    /// Two separate runners, so the group alpha tween and the darkness tween can run at the same
    /// time. Both are passed by ref to ActionTween.Start and are stopped in OnDisable.
    /// </summary>
    protected ActionTweenRunner GroupFadeRunner = new ActionTweenRunner() { continuous = true };
    protected ActionTweenRunner FadeRunner = new ActionTweenRunner() { continuous = true };

    //Editor flags
    public bool DisableCanvasDeactivation = false;
    public bool HideBackgroundImageOnDisable = false;

    //Scene flags
    public Canvas DefaultCanvas;

    //Editor events
    [RalroRoEditor("SetDefaultCanvas")]
    public void SetDefaultCanvas() {
        var canvas = GetComponentInParent<Canvas>();
        if (canvas != null) {
            DefaultCanvas = canvas;
        }
    }
    /// <summary>
    /// Setting State always re-applies the scale, so State = false hides the panel visually while
    /// its GameObject stays active.
    /// </summary>
    public bool State {
        get { return m_State; }
        set {
            m_State = value;
            ValidateState();
        }
    }
    public void ValidateState() {
        // True gives a scale of (1,1,1) and false gives (0,0,0), collapsing the whole rect.
        int i = (m_State) ? 1 : 0;
        cachedRectTransform.localScale = new Vector3(i, i, i);
    }

    public void OnValidate() {
    }

    /// <summary>
    /// Passed to ScreenSpaceCanvas.Get only when no DefaultCanvas is assigned.
    /// </summary>
    protected virtual bool HeightMatch => false;

    #region Public Fields
    public bool IsActive {
        get; protected set;
    }
    #endregion

    #region CanvasAquisition

    Canvas m_canvas;
    public CanvasGroup Group;

    protected Canvas GUICanvas {
        get {
            // DefaultCanvas takes precedence and ScreenSpaceCanvas.Get(Layer, HeightMatch) is the
            // fallback. OnCanvasAquired runs each time a canvas is cached, and because Unity's
            // null check is used, a destroyed canvas is looked up again.
            if (m_canvas == null && DefaultCanvas != null) {
                m_canvas = DefaultCanvas;
                OnCanvasAquired(m_canvas);
            }
            if (m_canvas == null) {
                m_canvas = ScreenSpaceCanvas.Get(Layer, HeightMatch);
                OnCanvasAquired(m_canvas);
            }
            return m_canvas;
        }
    }

    public virtual void OnCanvasAquired(Canvas canvas) { }
    protected virtual bool ReparentCanvas => true;
    /// <summary>
    /// Subclasses pick their own layer here, for example 3 for GameGUI and 8 for GamePauseGUI.
    /// </summary>
    protected virtual int Layer => 10;
    #endregion

    #region Show / Hide
    /// <summary>
    /// Duration of the group alpha tween in seconds. At zero or below, the alpha is set at once
    /// instead of tweened.
    /// </summary>
    public float FadeDelay;
    bool isTransitioning = false;

    public bool IsTransitioning => isTransitioning;

    void StartFade(float duration = 0.5f) {
        isTransitioning = true;

        if (HideBackgroundImageOnDisable) {
            Darkness.gameObject.SetActive(true);
        }

        // The darkness alpha goes from 0 to 0.35 as f goes from 0 to 1; for example, f = 0.5 gives
        // alpha 0.175.
        ActionTween.Start(this, ref FadeRunner, (f) => {
            Darkness.color = Color.black.SetAlpha(Mathf.Lerp(0f, 0.35f, f));
            if (FadeUpCallback != null) { FadeUpCallback(f); }
        }, duration, () => {
            isTransitioning = false;
        }, continuous: true);
    }

    void StopFade(float duration = 0.5f) {
        isTransitioning = true;

        // Uses the same lerp as StartFade, but with the duration negated so it runs as the
        // fade-out.
        ActionTween.Start(this, ref FadeRunner, (f) => {
            Darkness.color = Color.black.SetAlpha(Mathf.Lerp(0f, 0.35f, f));
            if (FadeDownCallback != null) { FadeDownCallback(f); }
        }, -duration, () => {
            isTransitioning = false;
            if (FadeDownEndCallback != null) { FadeDownEndCallback(); }

            // These run in order when the fade-out completes: the canvas is turned off unless that
            // is disabled, then the backdrop is hidden. The group alpha is zeroed only when no
            // FadeDelay tween handles it, then State scales the panel to zero, and fadeAction runs
            // last.
            if (!DisableCanvasDeactivation) {
                GUICanvas.gameObject.SetActive(false);
            }
            if (Darkness != null && HideBackgroundImageOnDisable) {
                Darkness.gameObject.SetActive(false);
            }
            if (FadeDelay <= 0f && Group != null) {
                Group.alpha = 0f;
            }
            State = false;

            if (fadeAction != null) {
                fadeAction();
            }

        }, continuous: true);
    }

    public override void RalroRoAwake() {
        base.RalroRoAwake();

        // show and HideGroup pass this delegate to the group tween, so an override of RalroRoAwake
        // must call base before any fade with FadeDelay > 0.
        SetGroupAlpha = f => {
            Group.alpha = f;
        };
    }

    protected virtual bool show(Action onHide = null) {
        // Returns false while a darkness tween runs or while already shown, so repeated Show calls
        // have no effect.
        if (isTransitioning || IsActive) {
            return false;
        }

        if (!gameObject.activeInHierarchy) {
            gameObject.SetActive(true);
        }
        State = true;

        hideAction = onHide;
        IsActive = true;

        // The canvas is reactivated because StopFade may have switched it off. SetParent with
        // false keeps the panel's local layout instead of its world position.
        if (ReparentCanvas) {
            GUICanvas.gameObject.SetActive(true);
            cachedTransform.SetParent(GUICanvas.transform, false);
        }

        if (Group != null) {
            Group.blocksRaycasts = true;
            Group.interactable = true;
            if (FadeDelay>0f) { 
                ActionTween.Start(this, ref GroupFadeRunner, SetGroupAlpha, FadeDelay, continuous: true);
            } else {
                Group.alpha = 1f;
            }
        }

        if (Herps != null) {
            for (int i = 0, max = Herps.Length; i < max; i++) {
                Herps[i].show();
            }
        }

        if (Darkness != null) {
            StartFade();
        }

        return true;
    }

    /// <summary>
    /// Hides at once, with no tweens: the group and darkness are zeroed immediately. It is still
    /// refused while a tween is running.
    /// </summary>
    protected virtual bool forcehide() {
        if (isTransitioning || !IsActive) {
            return false;
        }

        IsActive = false;

        if (Group != null) {
            Group.alpha = 0f;
            Group.blocksRaycasts = false;
            Group.interactable = false;
        }

        State = false;

        if (Herps != null) {
            for (int i = 0, max = Herps.Length; i < max; i++) {
                Herps[i].forceHide();
            }
        }

        if (Darkness != null) {
            Darkness.color = Color.black.SetAlpha(0f);
            if (fadeAction != null) {
                fadeAction();
            }
        }

        if (hideAction != null) { hideAction(); }

        return true;
    }
    /// <summary>
    /// Without Herps, the whole GameObject is disabled right away. Without Darkness, State is
    /// cleared right away instead of after the fade. hideAction runs before any fade-out finishes.
    /// </summary>
    protected virtual bool hide() {
        if (isTransitioning || !IsActive) {
            return false;
        }

        IsActive = false;

        HideGroup();

        if (Herps != null) {
            for (int i = 0, max = Herps.Length; i < max; i++) {
                Herps[i].hide();
            }
        } else {
            gameObject.SetActive(false);
        }

        if (Darkness != null) {
            StopFade();
        } else {
            State = false;
        }


        if (hideAction != null) { hideAction(); }

        return true;
    }
    #endregion

    public static void Show(Action onHide = null) {
        Init();
        // The bool from show is discarded, so a refused show passes silently.
        Instance.show(onHide);
    }
    public static void Hide() {
        Instance.hide();
    }

    public Action<float> SetGroupAlpha;
    /// <summary>
    /// With FadeDelay &gt; 0 the group fades out. With no FadeDelay and no Darkness it snaps to 0.
    /// With Darkness present, the alpha stays until StopFade completes. Raycasts and interaction
    /// are cut at once so the panel cannot be clicked while it fades.
    /// </summary>
    public virtual void HideGroup() {
        if (Group != null) {
            if (FadeDelay > 0f) {
                ActionTween.Start(this, ref GroupFadeRunner, SetGroupAlpha, -FadeDelay, continuous: true);
            } else if (Darkness == null) {
                Group.alpha = 0f;
            }
            Group.blocksRaycasts = false;
            Group.interactable = false;
        }
    }

    /// <summary>
    /// Stops both tweens so neither keeps writing to the panel while it is disabled.
    /// </summary>
    public virtual void OnDisable() {
        if (GroupFadeRunner != null) {
            GroupFadeRunner.Stop();
        }
        if (FadeRunner != null) {
            FadeRunner.Stop();
        }
    }
}
