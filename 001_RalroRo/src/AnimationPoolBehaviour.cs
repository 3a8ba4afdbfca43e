/*
 * Each time the pooled object is reused, it restarts its child animation and schedules
 * DespawnAction to run after the clip length plus MinDelay. Freeing or disabling the object
 * cancels that pending call.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using ActionManagment;

public class AnimationPoolBehaviour : BaseBehaviourPoolable
{
    Animation animations;

    protected Animation Animations
    {
        get
        {
            if (animations == null)
            {
                animations = GetComponentInChildren<Animation>();
            }
            return animations; 
        }
    }

    public float MinDelay = 0f;
    private ActionManagment.JobCancellationToken token;

    private float maxDuration = -1;
    protected float MaxDuration
    {
        get
        {
            // A negative value means the clip length has not been read yet; it is read once and
            // then cached.
            if (maxDuration < 0)
            {
                maxDuration = Animations.clip.length;
            }
            return maxDuration + MinDelay;
        }
    }
    
    public override void Reset()
    {
        // The call is scheduled before the animation restarts, and the token is kept so Free and
        // OnDisable can cancel it.
        token = ActionManager.CancelableAction(DespawnAction, this, MaxDuration, false);
        Animations.Stop();
        Animations.Rewind();
        Animations.Play();
    }

    public override void Free()
    {
        token.Cancel();
    }

    public void OnDisable()
    {
        token.Cancel();
    }
}
