/*
 * Bobs a tutorial hand up and down around its starting anchored position.
 */
using UnityEngine;

public class TutorialHandMover : BaseBehaviour
{
    public RectTransform RTransform;

    public float YDistance;
    public float Speed;

    Vector3 startPosition;
    Vector3 lowerPosition;
    Vector3 higherPosition;

    public void Awake()
    {
        startPosition = RTransform.anchoredPosition3D;
        lowerPosition = startPosition;
        higherPosition = startPosition;
        lowerPosition.y -= YDistance;
        higherPosition.y += YDistance;
    }

    public void Reset()
    {
        cachedTransform.position = startPosition;
    }

    void Update()
    {
        // The sine is mapped to 0..1, moving the hand between start−YDistance and start+YDistance.
        // Unscaled time keeps it moving while paused, and Speed 2 gives a cycle of about 3.1 s.
        RTransform.anchoredPosition3D = Vector3.Lerp(lowerPosition, higherPosition, (Mathf.Sin(Time.unscaledTime * Speed) + 1) * 0.5f);
    }
}
