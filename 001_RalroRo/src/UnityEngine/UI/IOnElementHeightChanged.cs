namespace UnityEngine.UI
{
    /// <summary>
    /// Told when an item of a pooled scroll rect changes its size, so the content is measured again.
    /// </summary>
    public interface IOnElementHeightChanged
    {
        void OnElementHeightChanged();

        void OnElementWidthChanged();
    }
}
