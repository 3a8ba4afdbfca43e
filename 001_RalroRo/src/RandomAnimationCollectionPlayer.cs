/*
 * Gathers every clip name on the attached Animation and plays one at random with a 0.3 s
 * crossfade.
 */
using UnityEngine;
using System.Collections.Generic;

public class RandomAnimationCollectionPlayer : MonoBehaviour
{
	private List<string> animNames = new List<string>();

	public void Start()
	{
		foreach (AnimationState anim in GetComponent<Animation>())
		{
			animNames.Add(anim.name);
		}

		PlayRandom();
	}

	private void PlayRandom()
	{
		string name = animNames.Random();
		GetComponent<Animation>().CrossFade(name, 0.3f);
		// Rescheduling 0.3 s before the clip ends lets the next crossfade overlap its tail, e.g. a
		// 2 s clip triggers the next pick at 1.7 s.
		Invoke("PlayRandom", GetComponent<Animation>()[name].length - 0.3f);
	}
}
