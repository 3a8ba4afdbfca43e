namespace UnityEngine.UI
{
    /// <summary>
    /// Base of a view that a ScrollRectElementPool recycles between the items of a scroll rect.
    /// </summary>
    public class ScrollRectElement : MonoBehaviour
    {
    }
}
