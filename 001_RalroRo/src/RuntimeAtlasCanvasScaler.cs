using UnityEngine;
using UnityEngine.UI;

public class RuntimeAtlasCanvasScaler : CanvasScaler
{
    /// <summary>
    /// Empty so the scaler does nothing each frame; layout only updates when Recalculate is called.
    /// </summary>
    protected override void Update()
    { }

    public void Recalculate()
    {
        Handle();
    }
}
