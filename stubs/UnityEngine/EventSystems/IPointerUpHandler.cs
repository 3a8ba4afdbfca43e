// Stand-in for Unity's IPointerUpHandler: the event-system message interface called by ExecuteEvents.
namespace UnityEngine.EventSystems
{
    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}
