using UnityEngine.EventSystems;

/// <summary>
/// Empty UIBehaviour with no behaviour of its own.
/// </summary>
public class UnregisterGraphic : UIBehaviour
{
}
