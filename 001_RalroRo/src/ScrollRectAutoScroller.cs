using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(ScrollRect))]
public class ScrollRectAutoScroller : MonoBehaviour
{
    public float Speed = 1f;

    private ScrollRect srect;

    private Vector2 cachedVelocity;

    public void OnEnable()
    {
        srect = GetComponent<ScrollRect>();
    }

    public void Update()
    {
        // Adds to the current velocity each frame instead of replacing it, so dragging and
        // elasticity still apply; unscaled time keeps it running while paused.
        cachedVelocity = srect.velocity;
        cachedVelocity.y += Speed * Time.unscaledDeltaTime;
        srect.velocity = cachedVelocity;
    }
}
