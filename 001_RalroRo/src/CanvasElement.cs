using UnityEngine;

/// <summary>
/// One cached canvas of ScreenSpaceCanvas or OverlayCanvas, with the width-match flag it was made
/// with.
/// </summary>
public class CanvasElement
{
    public Canvas Canvas;
    public bool Width;
}
