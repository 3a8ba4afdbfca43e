namespace UnityEngine.UI
{
    /// <summary>
    /// The story's scroll rect; its callers only switch it on and off.
    /// </summary>
    public class ClippingScrollRect : ScrollRect
    {
    }
}
