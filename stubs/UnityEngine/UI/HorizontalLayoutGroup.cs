// Stand-in for Unity's HorizontalLayoutGroup: lays nothing out; keeps its padding and spacing.
namespace UnityEngine.UI
{
    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
        protected HorizontalLayoutGroup()
        {
        }
    }
}
