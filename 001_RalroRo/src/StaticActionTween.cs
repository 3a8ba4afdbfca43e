/*
 * A tween value that carries a callback and a context object instead of a target: each step passes
 * the object and the progress to action, and Finished calls onfinish with 1. Start fills one in
 * and hands it to an ActionTweenRunner, creating the runner when the passed reference is null.
 */
using UnityEngine;
using System;

public struct StaticActionTween : ITweenValue 
{
	float m_Duration;
	bool m_IgnoreTimeScale;
	public float duration
	{
		get { return m_Duration; }
		set { m_Duration = value; }
	}
	public bool ignoreTimeScale
	{
		get { return m_IgnoreTimeScale; }
		set { m_IgnoreTimeScale = value; }
	}
	
	bool m_late;
	public bool late
	{
		get
		{
			return m_late;
		}
		set
		{
			m_late = value;
		}
	}
	object Object;
	Action<object, float> action;
	public void TweenValue (float floatPercentage)
	{
		if (!ValidTarget())
			return;
		
		if(action != null)
		{
			action(Object, floatPercentage);
		}
	}
	
	/// <summary>
	/// Always true, so TweenValue runs the action whenever one is set.
	/// </summary>
	public bool ValidTarget ()
	{
		return true;
	}
	
	Action<object, float> finishAction;
	public void Finished ()
	{
		if(finishAction != null)
		{
			finishAction(Object, 1f);
		}
	}
    
    public static void Start(ref ActionTweenRunner tweenRunner, Action<object, float> action, object invoker, float duration = 1f, Action<object, float> onfinish = null, bool unscaled = true, bool late = false)
	{
		// Through the ref the caller keeps the created runner for later calls.
		if (tweenRunner == null)
		{
			tweenRunner = ActionTweenRunner.Get();
		}
		
		var staticTween = new StaticActionTween();
		staticTween.duration = duration;
		staticTween.Object = invoker;
		// unscaled is stored as ignoreTimeScale and defaults to true.
		staticTween.ignoreTimeScale = unscaled;
		staticTween.action = action;
		staticTween.finishAction = onfinish;
		staticTween.late = late;
		
		tweenRunner.Init();
		tweenRunner.StartTween(staticTween);
	}
}
