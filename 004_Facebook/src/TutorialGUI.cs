/*
 * Aim-and-shoot tutorial overlay on screen-space canvas 9. Ready parents the overlay to that
 * canvas and hides both groups. ShowAim and ShowShoot cross-fade between the aim and shoot groups
 * with one tween runner per group and set the MessageGUI text. currentShow (0 none, 1 aim, 2
 * shoot) makes a repeated call to the same mode do nothing. The target circle is anchored at a
 * world point's viewport position, and HideAll and OnDisable stop both runners.
 */
using UnityEngine;
using RalroRo.Attributes;
using UnityEngine.UI;

[RalroRoSingleton(LoadFromPrefab = true, PrefabName = "GUI/TutorialGUI")]
public class TutorialGUI : RalroRoSingleton<TutorialGUI>
{
    ActionTweenRunner AimGroupFadeRunner = new ActionTweenRunner();
    ActionTweenRunner ShootGroupFadeRunner = new ActionTweenRunner();

    int currentShow;

    public CanvasGroup AimGroup;
    public CanvasGroup ShootGroup;

    public RectTransform TargetIndicator;
    public Text HintText;

    public float TransitionDelay;

    private Canvas m_canvas;

    protected Canvas GUICanvas
    {
        get
        {
            if (m_canvas == null)
            {
                // The canvas is fetched once and then cached.
                m_canvas = ScreenSpaceCanvas.Get(9);
            }
            return m_canvas;
        }
    }

    public void Ready()
    {
        GUICanvas.gameObject.SetActive(true);
        cachedTransform.SetParent(GUICanvas.transform, false);
        AimGroup.alpha = 0;
        ShootGroup.alpha = 0;
    }

    public void ShowAim()
    {
        if (currentShow == 1)
        {
            return;
        }

        RalroRoSingleton<MessageGUI>.Instance.Description.text = TutorialControl.CurrentText;

        currentShow = 1;

        // The other group fades out only if it is visible; both fades last TransitionDelay.
        if (ShootGroup.alpha > 0)
        {
            ActionTween.Start(this, ref ShootGroupFadeRunner, (f) => { ShootGroup.alpha = 1 - f; }, TransitionDelay);
        }

        ActionTween.Start(this, ref AimGroupFadeRunner, (f) => { AimGroup.alpha = f; }, TransitionDelay);
    }

    public void ShowShoot()
    {
        if (currentShow == 2)
        {
            return;
        }

        RalroRoSingleton<MessageGUI>.Instance.Description.text = LanguageManager.Get("release_to_shoot");

        currentShow = 2;

        if (AimGroup.alpha > 0)
        {
            ActionTween.Start(this, ref AimGroupFadeRunner, (f) => { AimGroup.alpha = 1 - f; }, TransitionDelay);
        }

        ActionTween.Start(this, ref ShootGroupFadeRunner, (f) => { ShootGroup.alpha = f; }, TransitionDelay);
    }

    public void HideAll()
    {
        if (AimGroupFadeRunner != null)
        {
            AimGroupFadeRunner.Stop();
        }
        if (ShootGroupFadeRunner != null)
        {
            ShootGroupFadeRunner.Stop();
        }
        HideTargetCircle();
        ShootGroup.alpha = 0;
        AimGroup.alpha = 0;
        HintText.text = string.Empty;
        // Resetting to 0 lets the next ShowAim or ShowShoot run again.
        currentShow = 0;
    }

    public void SetTargetCircle(Vector3 target)
    {
        TargetIndicator.gameObject.SetActive(true);

        // Viewport coordinates run from 0 to 1 across the screen. Using them as both anchors with
        // a zero offset places the indicator over the target; for example, (0.5, 0.5) centers it.
        Vector3 viewportPoint = RalroRoSingleton<GameCamera>.Instance.Camera.WorldToViewportPoint(target);
        TargetIndicator.anchorMin = viewportPoint;
        TargetIndicator.anchorMax = viewportPoint;
        TargetIndicator.anchoredPosition = Vector3.zero;
    }

    public void HideTargetCircle()
    {
        TargetIndicator.gameObject.SetActive(false);
    }

    public void OnDisable()
    {
        if (AimGroupFadeRunner != null)
        {
            AimGroupFadeRunner.Stop();
        }
        if (ShootGroupFadeRunner != null)
        {
            ShootGroupFadeRunner.Stop();
        }
    }
}
