using System.Collections.Generic;
using RalroRo;
using RalroRo.Attributes;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RalroRoSingleton(DontDestroyOnLoad = false, LoadFromPrefab = true, PrefabName = "Canvases/ScreenSpaceCanvas")]
public class ScreenSpaceCanvas : RalroRoSingleton<ScreenSpaceCanvas>
{
    public Canvas CanvasPrefab;
    private static Canvas defaultCanvas = null;

    private static List<CanvasElement> canvases = new List<CanvasElement>();

    public override void OnSingletonInitComplete()
    {
        base.OnSingletonInitComplete();
        // A canvas needs an EventSystem to receive input; one is created only when the scene has
        // none.
        EventSystem eventSys = FindObjectOfType<EventSystem>();
        if (!eventSys)
        {
            SharedEventSystem.Init();
        }
        canvases.Clear();
        // The prefab is kept inactive as a template; clones are activated in Get.
        CanvasPrefab.gameObject.SetActive(false);
    }

    public static Canvas DefaultCanvas
    {
        get
        {
            if (defaultCanvas == null)
            {
                // Sort order 1000 is created with the width flag set.
                defaultCanvas = Get(1000, true);
            }
            return defaultCanvas;
        }
    }

    public static Canvas Get(int layer, bool width = false)
    {
        Init();
        // Walked backwards so RemoveAt does not skip entries; drops canvases destroyed with their
        // scene.
        for (int i = canvases.Count - 1; i >= 0; i--)
        {
            if (canvases[i] == null || canvases[i].Canvas == null)
            {
                canvases.RemoveAt(i);
            }
        }
        CanvasElement element;
        // One canvas is reused per pair of sort order and width flag.
        if (!canvases.TryGetValue(c => c.Canvas.sortingOrder == layer && c.Width == width, out element))
        {
            GameObject canvasObj = Instantiate(Instance.CanvasPrefab.gameObject);
            Canvas canvas = canvasObj.GetComponent<Canvas>();
            canvas.sortingOrder = layer;
            canvas.transform.SetParent(Instance.transform, true);
            canvas.gameObject.SetActive(true);

            CanvasScaler scaler = canvasObj.GetComponent<CanvasScaler>();
            // 1 matches height and 0 matches width, so true here means height is matched.
            scaler.matchWidthOrHeight = width ? 1 : 0;
            // Toggling the scaler off and on makes it apply the new match value straight away.
            scaler.enabled = false;
            scaler.enabled = true;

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
