/*
 * Loops an Image or a SpriteRenderer on this object through Sprites, taking Speed seconds per full
 * cycle. An Image takes priority when both exist. A coroutine runs the loop while the component is
 * enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SpriteUVAnimator : MonoBehaviour
{
	public Sprite[] Sprites;
	LoopingIndex uvcount;
	public float Speed;
	SpriteRenderer spriteRenderer;
	Image imageRenderer;
	float frameTime;

	void Awake()
	{
		spriteRenderer = spriteRenderer ?? GetComponent<SpriteRenderer>();
		imageRenderer = imageRenderer ?? GetComponent<Image>();
	}

	void Start()
	{
		uvcount.Capacity = Sprites.Length;
		// Example: Speed 1 with 4 sprites gives 0.25 seconds per frame.
		frameTime = Speed / Sprites.Length;
	}

	void OnEnable()
	{
		// Stopping first means a re-enable never leaves two loops running.
		StopCoroutine("Timing");
		StartCoroutine("Timing");
	}

	void OnDisable()
	{
		StopCoroutine("Timing");
	}

	public IEnumerator Timing()
	{
		while (true)
		{
			if (imageRenderer != null)
			{
				imageRenderer.sprite = Sprites[uvcount];
			}
			else
			{
				spriteRenderer.sprite = Sprites[uvcount];
			}
			yield return new WaitForSeconds(frameTime);
			uvcount.Next();
		}
	}
}
