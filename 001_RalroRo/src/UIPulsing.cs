using UnityEngine;

/// <summary>
/// UI pulse: while enabled, swells and shrinks the element's scale around its own scale (Amplitude,
/// pulses per second in Frequency) on unscaled time, so it runs during a pause; disabling puts the
/// scale back.
/// </summary>
public class UIPulsing : MonoBehaviour
{
    public float Amplitude = 0.1f;
    public float Frequency = 1f;

    private Vector3 baseScale;
    private float time;

    private void OnEnable()
    {
        baseScale = transform.localScale;
        time = 0f;
    }

    private void Update()
    {
        time += Time.unscaledDeltaTime;
        transform.localScale = baseScale * (1f + Amplitude * Mathf.Sin(time * Frequency * 2f * Mathf.PI));
    }

    private void OnDisable()
    {
        transform.localScale = baseScale;
    }
}
