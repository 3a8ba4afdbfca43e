/*
 * Shows a pooled shield bubble that follows a mage's ShieldTransform on every update and routes
 * hits on its HitEvent to that mage. Create it with SpawnShield, because Activate needs Mage to be
 * set first. Hide shrinks it to zero and returns it to the pool once per activation, and Reset
 * re-arms it.
 */
using UnityEngine;

public class GoblinMageShield : BaseBehaviourPoolable 
{
    private ActionManagment.JobCancellationToken OnUpdateToken;

    public HitEvent HitEvent;
    
    private GoblinMage Mage;
    private bool IsActive;

	private static System.Action<object> OnUpdateAction = o => { ((GoblinMageShield)o).OnUpdate(); };


    public override void EditorSetup()
    {
        base.EditorSetup();

        this.HitEvent = this.GetComponentInChildren<HitEvent>(true);
    }

	public static GoblinMageShield SpawnShield(GoblinMage mage)
    {
        GameObject obj =  PoolManagement.ObjectPool.Spawn("GoblinMageShield", mage.ShieldTransform.position);
        GoblinMageShield behaviour = obj.GetComponent<GoblinMageShield>();

        behaviour.Mage = mage;
        behaviour.Activate();

        return behaviour;
    }

    private void Activate()
    {
        cachedTransform.localScale = Vector3.one;
        OnUpdateToken = ActionManagment.ActionManager.OnUpdate(OnUpdateAction, this);

        // Routes this HitEvent to the mage, so the mage handles hits that land on the shield's
        // collider.
        HitEvent.HitInterface = Mage;

	}

    public override void Reset()
    {
        base.Reset();

        IsActive = true;
    }
    
    public void OnDisable()
    {
        OnUpdateToken.Cancel();
    }

    private void OnUpdate()
    {
        cachedTransform.position = Mage.ShieldTransform.position;
	}

    internal void Hide()
    {
        // IsActive makes repeat calls, from DieShield and then Disappear, do nothing.
        if (!IsActive)
            return;

		IsActive = false;
        cachedTransform.localScale = Vector3.zero;
        Despawn(false);
    }
}
