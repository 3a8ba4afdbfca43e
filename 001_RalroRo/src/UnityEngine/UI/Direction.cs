namespace UnityEngine.UI
{
    /// <summary>
    /// Where a HerpElement slides: Top, Bottom, Left and Right name the side it hides on;
    /// LeftToRight and RightToLeft name the way it travels (in from one side, out to the other).
    /// </summary>
    public enum Direction
    {
        Top,
        Bottom,
        Left,
        Right,
        LeftToRight,
        RightToLeft
    }
}
