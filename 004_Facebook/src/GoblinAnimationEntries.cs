/*
 * Small animation event receivers: one relays OnFall to its assigned Shooter, the other turns
 * emission back on for its collected particle systems each time it is enabled, and signals
 * GameControl when the tar stops being visible.
 */
using UnityEngine;

public class ShooterAnimationForwarder : MonoBehaviour {
    public Shooter Receiver;

    public void OnFall () {
        Receiver.OnFall ();
    }
}

public class TarAnimationForwarder : RalroRoBehaviour {
    public ParticleSystem[] ParticleSystems;

    public override void EditorSetup () {
        base.EditorSetup();
        ParticleSystems = GetComponentsInChildren<ParticleSystem> ( true );
    }

    public void OnEnable () {
        foreach ( var ps in ParticleSystems ) {
            var emission = ps.emission;
            emission.enabled = true;
        }
    }


    public void Deactivate () {
        cachedGameObject.SetActive ( false );
    }

    public void TarVisible () {
    }

    public void TarNotVisible () {
        GameControl.OnTarEnd ();
    }
}
