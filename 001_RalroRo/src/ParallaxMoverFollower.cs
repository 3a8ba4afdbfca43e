using UnityEngine;

using ralroro;

//No Singleton so that we can use the same script in parallel on different layers
public class ParallaxMoverFollower : RalroRoBehaviour
{
	private Vector3 cachedPosition;
	private Vector2 startPosition;
	public float distanceX;
	public float distanceY;

	public float smoothingX = 1; //1 means no smoothing, 2 means very strong smoothing
	public float smoothingY = 1; //1 means no smoothing, 2 means very strong smoothing

	private void OnEnable() {
		ParallaxMover.OnMove -= OnMove;
		ParallaxMover.OnMove += OnMove;

		cachedPosition = cachedTransform.position;
		// Start position is captured on enable and used as the fixed origin.
		startPosition = cachedPosition;
	}

	private void OnDisable() {
		ParallaxMover.OnMove -= OnMove;
	}

	private void OnDestroy() {
		ParallaxMover.OnMove -= OnMove;
	}

	private void OnMove( Vector2 position) {
		var hasParallaxX = (distanceX != 0);

		// Absolute position, not a delta: position (4, 2) with distance 0.5 puts the layer 2, 1
		// from its start.
		var resultX = position.x * distanceX;
		var resultY = position.y * distanceY;

		// A zero distanceX disables Y movement too.
		if ( hasParallaxX == true ) {

			cachedPosition.x = resultX; cachedPosition.y = resultY;

			cachedTransform.position = cachedPosition.Add(startPosition);
		}
	}
}
