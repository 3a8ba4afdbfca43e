/*
 * Pooled marker that slides along a horizontal bar by anchoring to it, vertically centered.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyNode : BaseBehaviourPoolable
{
    private static Vector2 position = new Vector2(0, 0.5f);
    private static Vector2 zero = Vector2.zero;

    public Image Img;
    public RectTransform RTransform;

	public void UpdateProgress(float currentProgress)
	{
        // Progress runs right to left: 0.25 gives anchor x 0.75, and 1 reaches the left edge.
        position.x = Mathf.Lerp(1, 0, currentProgress);

		this.RTransform.anchorMin = position;
		this.RTransform.anchorMax = position;
		this.RTransform.anchoredPosition = zero;
	}
}
