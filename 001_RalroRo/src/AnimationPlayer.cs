/*
 * Plays this object's default legacy clip by hand with unscaled time, so it keeps looping while
 * game time is paused or slowed.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class AnimationPlayer : MonoBehaviour
{
	private Animation m_animation;
	AnimationState state;

	void Start()
	{
		m_animation = GetComponent<Animation>();
        state = m_animation[m_animation.clip.name];
	}

	void Update()
	{
        state.time += Time.unscaledDeltaTime;
        m_animation.Sample();
        if (state.time >= state.clip.length)
            state.time -= state.clip.length;
    }

}
