// Stand-in for Unity's IDragHandler: the event-system message interface called by ExecuteEvents.
namespace UnityEngine.EventSystems
{
    public interface IDragHandler : IEventSystemHandler
    {
        void OnDrag(PointerEventData eventData);
    }
}
