/*
 * Plays the dig effect at the spot where a goblin miner waits underground. The miner instantiates
 * it and calls StartEffect, which turns on emission for each listed particle system, stores the
 * miner and starts the dig sound. Callback hands control back through the miner's EnableGoblin.
 * StartDespawn shrinks the object through OnFadeDown over DespawnDuration and then destroys it.
 * OnDisable stops the sound and cancels a running fade.
 */
using UnityEngine;

public class GoblinHole : BaseBehaviour
{
    private ActionManagment.JobCancellationToken OnFadeDownToken;
    private GoblinMiner miner;
    private AudioSourceComp sound;

    public ParticleSystem[] ParticleSystems;
    public float DespawnDuration;

    private Vector3 scale;

    /// <summary>
    /// The static delegates receive the hole as their object argument, so one delegate serves every
    /// instance.
    /// </summary>
    private static System.Action<object, float> OnFadeDownAction = (o, f) => {((GoblinHole)o).OnFadeDown(f);};
    private static System.Action<object> OnFadeEndAction = o => { ((GoblinHole)o).Despawn(); };

    public void StartEffect(GoblinMiner enemy)
    {
        for (int i = 0, length = ParticleSystems.Length; i < length; i++)
        {
            var particleSystem = ParticleSystems[i];

            var cachedEmission = particleSystem.emission;
            cachedEmission.enabled = true;
        }        

        miner = enemy;

        sound = AudioManagerGenerated.Assets_SoundSFX_goblin_hole_wav.Play();
    }

    public override void EditorSetup()
    {
        base.EditorSetup();
        
        ParticleSystems = this.GetComponentsInChildren<ParticleSystem>();
    }
    
    public void Callback()
    {
        miner.EnableGoblin();

        if(sound != null)
            sound.Stop();
    }

    private void OnFadeDown(float f)
    {
        // Scale is 1 − f on each axis, so an f of 0.25 gives 0.75.
        scale.x = 1 - f;
        scale.y = 1 - f;
        scale.z = 1 - f;

        this.cachedTransform.localScale = scale;
    }

    private void Despawn()
    {
        Object.Destroy(this.cachedGameObject);
    }

    internal void StartDespawn()
    {
        OnFadeDownToken = ActionManagment.ActionManager.CancelableAction(OnFadeDownAction, OnFadeEndAction, this, DespawnDuration);
    }

    void OnDisable()
    {
        if (sound != null)
        {
            sound.Stop();
        }

        OnFadeDownToken.Cancel();
    }
}
