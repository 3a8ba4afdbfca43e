using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// While enabled, fades the graphic's alpha between MinAlpha and MaxAlpha (pulses per second in
/// Frequency) on unscaled time. SetAlpha sets the alpha directly, e.g. 0 to hide it after disabling.
/// </summary>
public class UIAlphaPulsing : MonoBehaviour
{
    public Graphic Target;
    public float MinAlpha = 0f;
    public float MaxAlpha = 1f;
    public float Frequency = 1f;

    private float time;

    private void OnEnable()
    {
        time = 0f;
    }

    private void Update()
    {
        time += Time.unscaledDeltaTime;
        SetAlpha(Mathf.Lerp(MinAlpha, MaxAlpha, 0.5f - 0.5f * Mathf.Cos(time * Frequency * 2f * Mathf.PI)));
    }

    public void SetAlpha(float alpha)
    {
        Color color = Target.color;
        color.a = alpha;
        Target.color = color;
    }
}
