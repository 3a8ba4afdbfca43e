/*
 * Description popup placed in the world-space canvas, which is fetched from WorldSpaceCanvasGUI on
 * first use and cached.
 */
using RalroRo.Attributes;
using UnityEngine;

[RalroRoSingleton(LoadFromPrefab = true, PrefabName = "DescriptionGUI", DontDestroyOnLoad = false)]
public class DescriptionGUI : DescriptionGUIBase<DescriptionGUI>
{
    protected override Canvas MainCanvas
    {
        get
        {
            if (!mainCanvas)
                mainCanvas = RalroRoSingleton<WorldSpaceCanvasGUI>.Instance.cachedCanvas;
            return mainCanvas;
        }
    }

    protected override void CalculateScale(Vector3 viewPort)
    {
        var rect = this.GetComponent<RectTransform>().rect;
        // Scale is the inverse of the smaller side: a 200 by 100 rect gives max(0.005, 0.01) =
        // 0.01.
        var scaler = Mathf.Max(1f / rect.width, 1f / rect.height);
        this.currentScale = new Vector2(scaler, scaler);
        this.GetComponent<RectTransform>().anchoredPosition3D = viewPort;
    }
}
