using UnityEngine;

public class CollisionSound : MonoBehaviour
{
    public SoundEntry ImpactSound;
    public float ImpactTreshold;

    // if you got a lot of collisions
    public float RepeatTime;
    private float LastTime = 0.0f;

    public void OnCollisionEnter2D(Collision2D col)
    {

        if (ImpactSound.Enabled)
        {
            // The sound only plays once RepeatTime seconds have passed since the last one played,
            // so a burst of contacts gives a single sound.
            if (LastTime + RepeatTime < Time.time)
            {
                // This is a strict compare, so a hit whose relative speed exactly equals
                // ImpactTreshold stays silent.
                if (ImpactTreshold < col.relativeVelocity.magnitude)
                {
                    AudioManager.PlaySound(ImpactSound.Name, transform);
                    LastTime = Time.time;

                }
            }
        }           
    }
}
