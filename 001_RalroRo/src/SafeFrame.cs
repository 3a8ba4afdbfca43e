using UnityEngine;

/// <summary>
/// The frame that must stay in view whatever the screen's shape: the view of a perspective camera
/// of ReferenceAspect looking along ReferenceForward, as SetPerspectiveCamera last set it.
/// </summary>
public class SafeFrame : MonoBehaviour
{
    public static float ReferenceAspect = 16f / 9f;
    public static Vector3 ReferenceForward = Vector3.forward;

    public static void SetPerspectiveCamera(float aspect, Vector3 forward)
    {
        ReferenceAspect = aspect;
        ReferenceForward = forward;
    }
}
