using UnityEngine;

/// <summary>
/// The frame that must stay in view whatever the screen's shape. SetPerspectiveCamera names the
/// reference camera (aspect, forward); nothing in the game reads it back, so it keeps nothing.
/// </summary>
public class SafeFrame : MonoBehaviour
{
    public static void SetPerspectiveCamera(float aspect, Vector3 forward)
    {
    }
}
