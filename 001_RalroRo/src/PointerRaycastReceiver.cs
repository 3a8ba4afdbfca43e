using UnityEngine.UI;

/// <summary>
/// An invisible graphic: it draws nothing but is hit by UI raycasts, so its object takes pointer
/// events over its whole rect.
/// </summary>
public class PointerRaycastReceiver : Graphic
{
    protected override void OnPopulateMesh(VertexHelper vh)
    {
        vh.Clear();
    }
}
