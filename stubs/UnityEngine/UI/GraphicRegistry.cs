// Stand-in for Unity's GraphicRegistry: the graphics each canvas raycasts against; no raycasts run here, so none is registered.
namespace UnityEngine.UI
{
    public class GraphicRegistry
    {
        protected GraphicRegistry()
        {
        }

        public static void UnregisterGraphicForCanvas(Canvas c, Graphic graphic)
        {
        }
    }
}
