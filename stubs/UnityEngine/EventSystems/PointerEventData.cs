// Stand-in for Unity's PointerEventData: the pointer state passed with pointer and drag messages (no input device feeds it).
namespace UnityEngine.EventSystems
{
    public class PointerEventData : BaseEventData
    {
        public enum InputButton
        {
            Left = 0
        }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
            eligibleForClick = false;
            pressPosition = Vector2.zero;
            dragging = false;
            button = InputButton.Left;
        }

        public bool eligibleForClick { get; set; }

        public Vector2 pressPosition { get; set; }

        public bool dragging { get; set; }

        public InputButton button { get; set; }

        // Unity takes it from the pointer's raycast; with no raycasts here it is whatever the caller sets.
        public Camera enterEventCamera { get; set; }
    }
}
