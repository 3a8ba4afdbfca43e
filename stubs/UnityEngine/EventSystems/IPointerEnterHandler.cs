// Stand-in for Unity's IPointerEnterHandler: the event-system message interface called by ExecuteEvents.
namespace UnityEngine.EventSystems
{
    public interface IPointerEnterHandler : IEventSystemHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }
}
