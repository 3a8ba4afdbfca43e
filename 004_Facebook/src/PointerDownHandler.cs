/*
 * A Selectable that raises onPointerDown when pressed, after the base handling has run, and only
 * while it is active and interactable.
 */
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class PointerDownHandler : Selectable, IPointerDownHandler
{
    [System.Serializable]
    public class PointerDownEvent : UnityEvent { }

    public PointerDownEvent onPointerDown = null;

    public override void OnPointerDown(PointerEventData eventData)
    {
        base.OnPointerDown(eventData);

        if (!IsActive() || !IsInteractable())
            return;

        if (onPointerDown != null)
        {
            onPointerDown.Invoke();
        }
    }
}
