using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Groups the buttons under it like radio buttons: the one selected last stays the group's choice,
/// and SetActiveLast gives the event system's selection back to the last group's choice.
/// </summary>
public class ButtonGroup : MonoBehaviour
{
    private static ButtonGroup lastGroup;

    public GameObject Selected;

    public void Select(GameObject button)
    {
        Selected = button;
        lastGroup = this;
    }

    public static void SetActiveLast()
    {
        if (lastGroup == null || lastGroup.Selected == null || EventSystem.current == null)
        {
            return;
        }
        EventSystem.current.SetSelectedGameObject(lastGroup.Selected);
    }
}
