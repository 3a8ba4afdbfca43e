namespace UnityEngine.UI
{
    /// <summary>
    /// A pool of views for OptimizedVerticalScrollRect: default item size, the band it last drew
    /// (LeftLine/RightLine), and the calls by which the scroll rect hands out and takes back views.
    /// </summary>
    public interface IScrollRectElementBasePool
    {
        float DefaultHeight { get; }

        float DefaultWidth { get; }

        bool ForceCalculate { get; }

        float LeftLine { get; }

        float RightLine { get; }

        /// <summary>
        /// Gives the item a view placed at pos when it is in view, or takes its view back when not;
        /// true asks the scroll rect to measure again.
        /// </summary>
        bool NeedElemOnBottom(ScrollRectItem item, int i, float pos, bool horizontal, bool all);

        void OnScroll(OptimizedVerticalScrollRect scrollRect);

        void RefreshFills();

        void ResetPool();
    }
}
