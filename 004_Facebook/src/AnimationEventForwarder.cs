/*
 * Receives animation events by method name and relays each one to the enemy component in Target,
 * cast to the type that event belongs to, or to the Shooter and TutorialControl singletons.
 * EditorSetup fills Target from the nearest BaseEnemy on this object or its ancestors, and uses a
 * GoblinHole only when no BaseEnemy is found. Each property casts Target when it is read, so an
 * event should only fire on a model whose Target has the type its handler uses.
 */
using UnityEngine;

public class AnimationEventForwarder : SerializedMonoField {
    BaseEnemy Enemy {
        get { return ( BaseEnemy ) Target; }
    }

    GoblinMiner Miner {
        get { return ( GoblinMiner ) Target; }
    }

    GoblinBomber Bomber {
        get { return ( GoblinBomber ) Target; }
    }

    GoblinHole Hole {
        get { return ( GoblinHole ) Target; }
    }

    GoblinMage Mage {
        get { return ( GoblinMage ) Target; }
    }

    public override void EditorSetup () {
        base.EditorSetup();
        Target = GetComponentInParent<BaseEnemy>();
        if ( !Target ) {
            Target = GetComponentInParent<GoblinHole>();
        }
    }

    public void OnArmorHitEnded () {

    }

    public void OnTurnBlack () {

        Enemy.OnTurnBlack ();
    }

    public void DestroyEnemy () {
        Enemy.Despawn (false);
    }

    public void ExplodeTower () {
        Enemy.ExplodeTower ();
    }

    public void OnFootStep () {
        Enemy.OnFootStep ();
    }

    public void Pause () {
    }

    public void OnAttack () {
        Enemy.OnAttack ();
    }

    public void OnShooterKill () {
        Shooter.Instance.OnFall ();
        Shooter.Instance.OnKill ();
    }

    public void OnMinerAttack () {
        Miner.OnThrowRock ();
    }

    public void OnHoleDigged () {
        Hole.Callback ();
    }

    public void StartRun () {
        Miner.StartMoveAsScout ();
    }

    public void HitTheGround () {
        Enemy.OnHitTheGround ();
    }

    public void AdvanceTutorial () {
        TutorialControl.Instance.ConsumeSignal ();
    }

    public void OnBombReachGround () {
        Bomber.OnBombReachedGround ();
    }

}
