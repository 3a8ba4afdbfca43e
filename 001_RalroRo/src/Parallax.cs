using UnityEngine;


//No Singleton so that we can use the same script in parallel on different layers
public class Parallax : RalroRoBehaviour
{
	private Vector3 cachedPosition;
	public float distanceX;
	public float distanceY;

	public float smoothingX = 1; //1 means no smoothing, 2 means very strong smoothing
	public float smoothingY = 1; //1 means no smoothing, 2 means very strong smoothing

	private void OnEnable() {
		// Removing first keeps a repeated enable from subscribing twice.
		ParallaxCamera.OnMove -= OnMove;
		ParallaxCamera.OnMove += OnMove;

		// Movement accumulates from wherever the layer sits when enabled.
		cachedPosition = cachedTransform.position;
	}

	private void OnDisable() {
		ParallaxCamera.OnMove -= OnMove;
	}

	private void OnDestroy() {
		ParallaxCamera.OnMove -= OnMove;
	}

	private void OnMove( Vector2 delta ) {
		// Only distanceX gates movement: with it at zero, Y never moves even if distanceY is set.
		var hasParallaxX = (distanceX != 0);

		var resultX = delta.x * distanceX;
		var resultY = delta.y * distanceY;

		if ( hasParallaxX == true ) {

			// The delta is added, so the offset builds up across calls.
			cachedPosition.x += resultX; cachedPosition.y += resultY;

			cachedTransform.position = cachedPosition;
		}
	}
}
