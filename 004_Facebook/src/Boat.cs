/*
 * Every 0.25 seconds, checks whether any trigger or collider on layer mask 1024 overlaps a sphere
 * taken from EffectCollider, and plays the boat animation if one does. The collider itself is
 * disabled, so it only marks the area. isPlaying blocks restarts until PlayEnded clears it.
 */
using UnityEngine;

public class Boat : BaseSingleton<Boat>
{
    const float WaitDelay = .25f;

    public Animation BoatAnimation;

    public string BoatAnimationName;

    bool isPlaying;

    public SphereCollider EffectCollider;

    ActionManagment.JobCancellationToken BoatEffectCheckToken;

    public void OnEnable()
    {
        // Center and radius are read once per enable, so moving the boat afterwards does not move
        // the checked area.
        center = EffectCollider.bounds.center;
        radius = EffectCollider.radius;

        EffectCollider.enabled = false;

        BoatEffectCheckToken = ActionManagment.ActionManager.CancelableRepeatAction(BoatEffectCheckRef, WaitDelay, false);
    }

    Vector3 center;
    float radius;

    System.Action BoatEffectCheckRef = () =>
    {
        // Reads through Instance because a field initializer cannot refer to this.
        if (Physics.CheckSphere(Instance.center, Instance.radius, 1024, QueryTriggerInteraction.Collide))
            Instance.Play();
    };

    public void OnDrawGizmos()
    {
        Gizmos.DrawSphere(center, radius);
    }

    public void Play()
    {
        if (isPlaying)
            return;

        isPlaying = true;

        BoatAnimation.Play(BoatAnimationName);
    }

    public void PlayEnded()
    {
        isPlaying = false;
    }

    void OnDisable()
    {
        BoatEffectCheckToken.Cancel();
    }
}
