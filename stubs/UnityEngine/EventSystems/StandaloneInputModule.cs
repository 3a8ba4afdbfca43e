// Stand-in for Unity's StandaloneInputModule: the default input module (no input device feeds it).
namespace UnityEngine.EventSystems
{
    public class StandaloneInputModule : PointerInputModule
    {
        protected StandaloneInputModule()
        {
        }
    }
}
