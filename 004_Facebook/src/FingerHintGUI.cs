/*
 * Shows a pointing-finger hint anchored at a viewport point, optionally with a DescriptionGUI text
 * beside it. Point positions the hint and fades the finger in; Move re-anchors the hint and the
 * text; Complete fades the whole group out. The static CurrentCoroutine keeps only one fade
 * running at a time. The static hasText records whether the last Point opened a description, so
 * that it is closed later.
 */
using System.Collections;
using System.Collections.Generic;
using RalroRo;
using RalroRo.Attributes;
using UnityEngine;
using UnityEngine.UI;

[RalroRoSingleton(LoadFromPrefab = true, PrefabName = "FingerHint")]
public class FingerHintGUI : RalroRoSingleton<FingerHintGUI>
{
    #region Variables
    /// <summary>
    /// Static so Point and Complete can stop the previous fade before starting another.
    /// </summary>
    static Coroutine CurrentCoroutine;

    public Image Finger;
    public Image Circle;
    public RectTransform CircleRT;

    public Color StartColor;
    public Color EndColor;

    public float StartSize;
    public float EndSize;

    /// <summary>
    /// True while a description opened by the last Point call may still be showing.
    /// </summary>
    static bool hasText = false;

    public CanvasGroup Group;
    public Canvas DefaultCanvas;

    protected Canvas mainCanvas;
    protected Canvas MainCanvas {
        get {
            // DefaultCanvas wins. Otherwise OverlayCanvas.DefaultCanvas is cached, and fetched
            // again if the cached one was destroyed (Unity's bool check).
            if(DefaultCanvas != null) {
                return DefaultCanvas;
            }
            if (!mainCanvas) {
                mainCanvas = OverlayCanvas.DefaultCanvas;
            }
            return mainCanvas;
        }
    }
    #endregion

    #region Public Methods
    public static void Point(Vector2 viewPort, LanguageKey text = null) {
        Instance.init(viewPort);
        if (CurrentCoroutine != null) {
            Instance.StopCoroutine(CurrentCoroutine);
        }
        CurrentCoroutine = Instance.StartCoroutine(Instance.Show());

        // A Point without text after one with text closes the old description. A Point with text
        // leaves hasText true and opens a new one at this point.
        if (hasText && text == null) {
            DescriptionGUI.Close();
        }
        hasText = text != null;
        if (hasText) {
            DescriptionGUI.OffsetRadius = 0.05f;
            DescriptionGUI.Open(viewPort, (int)DescriptionGUIPosition.Middle, text, OverlayCanvas.DefaultCanvas, null, null);
        }
    }
    public static void Complete() {
        if (CurrentCoroutine != null) {
            Instance.StopCoroutine(CurrentCoroutine);
        }
        CurrentCoroutine = Instance.StartCoroutine(Instance.Hide());

        if (hasText) {
            DescriptionGUI.Close();
        }
    }

    public static void Move(Vector2 viewPort) {
        // Ignored while the finger image is disabled.
        if (!Instance.Finger.enabled) { return; }
        // Setting anchorMin and anchorMax to the same value pins the hint to one point given in
        // 0..1 viewport coordinates. Together with the zero anchoredPosition set in init, the hint
        // sits exactly on that point.
        Instance.cachedRectTransform.anchorMax = viewPort;
        Instance.cachedRectTransform.anchorMin = viewPort;

        if (hasText) {
            DescriptionGUI.Move(viewPort);
        }
    }
    #endregion

    void init(Vector2 viewPort) {
        if (CurrentCoroutine != null) {
            StopCoroutine(CurrentCoroutine);
        }

        // Parenting with false keeps the prefab's local layout under the canvas.
        cachedTransform.SetParent(MainCanvas.transform, false);
        cachedRectTransform.anchoredPosition = Vector3.zero;
        cachedRectTransform.anchorMax = viewPort;
        cachedRectTransform.anchorMin = viewPort;
    }

    IEnumerator Show() {
        Group.alpha = 1f;
        float t = 0f;
        Color color = Finger.color;
        while (t < 1f) {
            // Alpha rises by 5 per unscaled second, so the fade lasts about 0.2 s and still runs
            // while timeScale is 0.
            t += Time.unscaledDeltaTime * 5f;
            color.a = t;
            Finger.color = color;
            yield return null;
        }
    }
    /// <summary>
    /// Fades only the group alpha, from 1 to 0 in about 0.2 s. The finger color is left as it is,
    /// and Show restores the group alpha to 1 before fading the finger in again.
    /// </summary>
    IEnumerator Hide() {
        float t = 1f;
        while (t > 0f) {
            t -= Time.unscaledDeltaTime * 5f;
            Group.alpha = t;
            yield return null;
        }
    }
}
