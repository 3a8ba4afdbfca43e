// Stand-in for Unity's Mask: marks a graphic as a mask for its children (no stencil is drawn).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Mask : UIBehaviour
    {
        protected Mask()
        {
        }
    }
}
