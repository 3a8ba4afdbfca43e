/*
 * Each time the pooled object is reused, it restarts its child particle system and schedules
 * DespawnAction to run after the system's duration plus MinDelay. Freeing or disabling the object
 * cancels that pending call.
 */
using UnityEngine;
using ActionManagment;

public class ParticleSystemPoolBehaviour : BaseBehaviourPoolable
{
    ParticleSystem particles;

    protected ParticleSystem Particles
    {
        get
        {
            if (particles == null)
            {
                particles = GetComponentInChildren<ParticleSystem>();
            }
            return particles;
        }
    }

    public float MinDelay = 0f;
    private ActionManagment.JobCancellationToken token;

    protected float MaxDuration
    {
        get { return Particles.duration + MinDelay; }
    }

    public override void Reset()
    {
        token = ActionManager.CancelableAction(DespawnAction, this, MaxDuration, false);
        Particles.Stop();
        Particles.Play();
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
