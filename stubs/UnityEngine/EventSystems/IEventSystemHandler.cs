// Stand-in for Unity's IEventSystemHandler: the base of the event-system message interfaces.
namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler
    {
    }
}
