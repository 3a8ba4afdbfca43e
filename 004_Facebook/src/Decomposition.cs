/*
 * Replaces a dead enemy's model with a chain of decay stages, each shown for Interval seconds.
 * Corpse flies are spawned for the whole span, and the enemy is despawned after the last stage.
 * StartDecomposition begins the chain.
 */
using UnityEngine;
using System;
using ActionManagment;

public class Decomposition : MonoBehaviour
{
    private ActionManagment.JobCancellationToken MoveNextStateToken;
    public float Interval;
    public BaseEnemy Enemy;
    public GameObject[] States;
    public GameObject MainObject;
	public Animation Anim;
	
	public Transform CenterPoint;
    private string animName;
    private int currentState;

    static Action<object> MoveNextStateAction = o => ((Decomposition)o).MoveNextState();

    public void StartDecomposition(string animationName)
    {
		Anim.SampleEnd(animationName);
        Initialize();
        ApplyState();
    }

    private void Initialize()
    {
        MainObject.SetActive(false);
        gameObject.SetActive(true);
        // The flies stay for States.Length * Interval, so 4 stages at 2 seconds give 8.
        CorpseFlies.GetFly(CenterPoint.position,States.Length * Interval);
        for (int i = 0, imax = States.Length; i < imax; i++)
            States[i].SetActive(false);
        currentState = 0;
    }
    public void ApplyState()
    {
        // With 3 stages the chain shows 0, then 1, then 2; at index 3 it hides stage 2 and
        // despawns the enemy.
        if (currentState < States.Length)
        {
            if (currentState > 0)
                States[currentState - 1].SetActive(false);
            States[currentState].SetActive(true);
            MoveNextStateToken = ActionManager.CancelableAction(MoveNextStateAction, this, Interval, false);
        }
        else
        {
            States[currentState - 1].SetActive(false);
            Enemy.Despawn(false);
        }
    }

    public void MoveNextState()
    {
        currentState++;
        ApplyState();
    }

    void OnDisable()
    {
        // Cancels the pending step so a disabled object does not advance.
        MoveNextStateToken.Cancel();
    }
}
