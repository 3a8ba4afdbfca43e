namespace UnityEngine.UI
{
    /// <summary>
    /// One entry of a pooled scroll rect: the data item, the pool that draws it, its place and size,
    /// and the view it has while visible (uiItem, null otherwise).
    /// </summary>
    public class ScrollRectItem
    {
        public object item;
        public int poolIndex;
        public int index;
        public float scale = 1f;
        public float height;
        public float width;
        public ScrollRectElement uiItem;
        public IOnElementHeightChanged ScrollRectInterface;
    }
}
