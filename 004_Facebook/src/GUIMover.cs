/*
 * Loops a hint animation forever. The transform moves from where it sat when enabled to
 * TargetPosition and back, while the circle on the FingerHintGUI singleton grows over both legs
 * and fades only on the way back. Each enable records a new start and restarts the loop.
 */
using RalroRo;
using System.Collections;

using UnityEngine;

public class GUIMover : BaseBehaviour
{
    /// <summary>
    /// Maps progress 0..1 onto 0..π/2, so Mathf.Sin gives an ease-out curve that moves fast at
    /// first and slows near 1.
    /// </summary>
    private static float multiplier = Mathf.PI / 2f;

	public Vector3 TargetPosition;

	private Vector3 StartPosition;

	public float WaitTime;

	public float Duration;

    private float denominator;

    private IEnumerator moveEnumerator;

	public float eased;

    private void OnEnable()
    {
        this.StartPosition = this.cachedTransform.localPosition;
        // Turns elapsed seconds into 0..1 progress by multiplication.
        this.denominator = 1f / this.Duration;
        // Stopping the previous run keeps two loops from writing the same transform and circle
        // after a re-enable.
        if (this.moveEnumerator != null)
        {
            base.StopCoroutine(this.moveEnumerator);
        }
        base.StartCoroutine(this.moveEnumerator = this.Move());
    }

    private IEnumerator Move()
    {
        while (true)
        {
            float t = 0f;
            this.eased = 0f;
            RalroRoSingleton<FingerHintGUI>.Instance.Circle.color = RalroRoSingleton<FingerHintGUI>.Instance.StartColor;
            while (t < this.Duration)
            {
                float current = t * denominator;
                eased = Mathf.Sin(current * multiplier);
				// Size progress is current/2, so the outward leg only grows the circle halfway to
				// EndSize. For example, current 0.5 gives eased ≈0.707 but a size a quarter of the
				// way.
				float size = Mathf.Lerp(RalroRoSingleton<FingerHintGUI>.Instance.StartSize, RalroRoSingleton<FingerHintGUI>.Instance.EndSize, current / 2f);
				RalroRoSingleton<FingerHintGUI>.Instance.CircleRT.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, size);
				RalroRoSingleton<FingerHintGUI>.Instance.CircleRT.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, size);
				this.cachedTransform.localPosition = Vector3.Lerp(this.StartPosition, this.TargetPosition, eased);
                // Unscaled time keeps the hint moving while Time.timeScale is 0. The WaitTime
                // pause below uses scaled time.
                t += Time.unscaledDeltaTime;
                yield return null;
            }
            this.cachedTransform.localPosition = this.TargetPosition;
            if (this.WaitTime > 0f)
            {
                yield return new WaitForSeconds(this.WaitTime);
            }
            t = Duration;
            while (t > 0f)
            {
                // t counts down, so current runs 1→0 and normalized runs 0→1. The position eases
                // back to the start while (1+normalized)/2 takes the size from half to EndSize,
                // and the color fades to EndColor.
                float current = t * denominator;
                float normalized = 1f - current;
                eased = Mathf.Sin(current * multiplier);
				float size = Mathf.Lerp(RalroRoSingleton<FingerHintGUI>.Instance.StartSize, RalroRoSingleton<FingerHintGUI>.Instance.EndSize, (1f + normalized) / 2f);
				RalroRoSingleton<FingerHintGUI>.Instance.CircleRT.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, size);
				RalroRoSingleton<FingerHintGUI>.Instance.CircleRT.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, size);
                this.cachedTransform.localPosition = Vector3.Lerp(this.StartPosition, this.TargetPosition, eased);
                RalroRoSingleton<FingerHintGUI>.Instance.Circle.color = Color.Lerp(RalroRoSingleton<FingerHintGUI>.Instance.StartColor, RalroRoSingleton<FingerHintGUI>.Instance.EndColor, normalized);
                t -= Time.unscaledDeltaTime;
                yield return null;
            }
            this.cachedTransform.localPosition = this.StartPosition;
        }
    }
}
