// Stand-in for Unity's IBeginDragHandler: the event-system message interface called by ExecuteEvents.
namespace UnityEngine.EventSystems
{
    public interface IBeginDragHandler : IEventSystemHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }
}
