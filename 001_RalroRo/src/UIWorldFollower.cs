using UnityEngine;

/// <summary>
/// Keeps a UI element on a world object: each LateUpdate it moves to FollowTransform's position plus
/// Offset.
/// </summary>
public class UIWorldFollower : MonoBehaviour
{
    public Vector3 Offset;

    private Transform followTransform;

    public Transform FollowTransform
    {
        set
        {
            followTransform = value;
            LateUpdate();
        }
    }

    private void LateUpdate()
    {
        if (followTransform != null)
        {
            transform.position = followTransform.position + Offset;
        }
    }
}
