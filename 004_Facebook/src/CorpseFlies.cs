/*
 * Spawns a pooled fly particle effect with a sound at a point. After one particle-system duration
 * it stops the emission and the sound, and it despawns after a further delay.
 */
using UnityEngine;
using System;

using ActionManagment;

[CreatePool]
public class CorpseFlies : BaseBehaviourPoolable
{
    
    private ActionManagment.JobCancellationToken PSStopToken;
    public ParticleSystem PS;
    public ParticleSystem.EmissionModule Emission;
    private AudioSourceComp sound;

    /// <summary>
    /// The static delegate receives the instance as object, so scheduling it creates no
    /// per-instance closure.
    /// </summary>
    static Action<object> PSStopAction = o => ((CorpseFlies)o).PSStop();
    public static void GetFly(Vector3 position,float delay) { 
        BaseSingleton<GlobalPool>.Instance.CorpseFlies.Spawn(position).Script.Init(delay); 
    }

    public override void Reset()
    {
        // Emission is re-enabled on every reuse because PSStop turned it off.
        Emission = PS.emission;
        Emission.enabled = true;
    }

    public void Init(float delay)
    {
        PSStopToken = ActionManager.CancelableAction(PSStopAction, this, PS.duration);
        // Despawn comes delay seconds after emission stops. For example, delay 8 with a
        // PS.duration of 3 stops emission at 3 and despawns at 11.
        DespawnToken = ActionManager.CancelableAction(DespawnAction, this, delay + PS.duration);

        if (sound == null)
            sound = AudioManagerGenerated.Assets_SoundSFX_corpses_fly_wav.Play();
    }

    public void PSStop()
    {
        Emission.enabled = false;
        sound.Stop(0.5f);
        sound = null;
    }

    public void OnDisable()
    {
        PSStopToken.Cancel();
        DespawnToken.Cancel();
    }
}
