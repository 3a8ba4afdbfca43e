using System.Collections.Generic;
using RalroRo.Attributes;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Screen-overlay canvases made on demand under this singleton, one per sort order and width flag,
/// like ScreenSpaceCanvas but built in code. width makes the scaler match height (1) instead of
/// width (0); group adds a CanvasGroup to the canvas; the reference size is the scaler's.
/// </summary>
[RalroRoSingleton(DontDestroyOnLoad = false)]
public class OverlayCanvas : RalroRoSingleton<OverlayCanvas>
{
    private const int DefaultReferenceWidth = 1366;
    private const int DefaultReferenceHeight = 768;

    private static Canvas defaultCanvas = null;

    private static List<CanvasElement> canvases = new List<CanvasElement>();

    public static Canvas DefaultCanvas
    {
        get
        {
            if (defaultCanvas == null)
            {
                defaultCanvas = Get(1000, true, false);
            }
            return defaultCanvas;
        }
    }

    public static Canvas Get(int layer)
    {
        return Get(layer, false, false);
    }

    public static Canvas Get(int layer, bool width, bool group)
    {
        return Get(layer, width, group, DefaultReferenceWidth, DefaultReferenceHeight);
    }

    public static Canvas Get(int layer, bool width, bool group, int refWidth, int refHeight)
    {
        Init();
        // Drops canvases destroyed with their scene.
        for (int i = canvases.Count - 1; i >= 0; i--)
        {
            if (canvases[i].Canvas == null)
            {
                canvases.RemoveAt(i);
            }
        }
        CanvasElement element;
        if (!canvases.TryGetValue(c => c.Canvas.sortingOrder == layer && c.Width == width, out element))
        {
            GameObject canvasObj = new GameObject("OverlayCanvas " + layer);
            canvasObj.transform.SetParent(Instance.transform, false);

            Canvas canvas = canvasObj.AddComponent<Canvas>();
            canvas.renderMode = RenderMode.ScreenSpaceOverlay;
            canvas.sortingOrder = layer;

            CanvasScaler scaler = canvasObj.AddComponent<CanvasScaler>();
            scaler.referenceResolution = new Vector2(refWidth, refHeight);
            scaler.matchWidthOrHeight = width ? 1 : 0;

            if (group)
            {
                canvasObj.AddComponent<CanvasGroup>();
            }

            element = new CanvasElement
            {
                Canvas = canvas,
                Width = width
            };
            canvases.Add(element);
        }
        return element.Canvas;
    }
}
