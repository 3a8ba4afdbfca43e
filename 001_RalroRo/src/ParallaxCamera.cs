using System;
using UnityEngine;

/// <summary>
/// Reports how far its camera moved since the last frame through OnMove, which the Parallax layers
/// follow, unless DisableParallax is set. RecachePosition takes the current position as the new
/// start, so a jump of the camera is not passed on.
/// </summary>
public class ParallaxCamera : MonoBehaviour
{
    public static event Action<Vector2> OnMove;

    public static bool DisableParallax { get; set; }

    private Vector3 cachedPosition;

    private void OnEnable()
    {
        RecachePosition();
    }

    public void RecachePosition()
    {
        cachedPosition = transform.position;
    }

    private void LateUpdate()
    {
        Vector3 position = transform.position;
        Vector2 delta = new Vector2(position.x - cachedPosition.x, position.y - cachedPosition.y);
        cachedPosition = position;

        if (!DisableParallax && (delta.x != 0f || delta.y != 0f) && OnMove != null)
        {
            OnMove(delta);
        }
    }
}
