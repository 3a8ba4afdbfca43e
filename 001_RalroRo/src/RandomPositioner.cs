/*
 * On Start, moves the object's position once by the offset that axis.Random() returns.
 */
using UnityEngine;

public class RandomPositioner : MonoBehaviour
{
	public Vector3 axis = Vector3.zero;
	private float s;

	private void Start()
	{
		transform.position += axis.Random();
	}
}
