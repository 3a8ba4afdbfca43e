// Stand-in for Unity's IPointerClickHandler: the event-system message interface called by ExecuteEvents.
namespace UnityEngine.EventSystems
{
    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}
