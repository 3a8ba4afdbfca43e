/*
 * A pool-aware base component. Reset(PooledObjectBase) stores the pool entry and then runs the
 * overridable Reset. Despawn returns the object through that stored entry, with OnBeforeDespawn
 * called before and OnDespawn after.
 */
using PoolManagement;

public class BaseBehaviourPoolable : BaseBehaviour, IDespawn, IPoolEvents
{
    protected ActionManagment.JobCancellationToken DespawnToken;

    private PooledObjectBase pooledObject;

    public static System.Action<object> DespawnAction = (o) => ((BaseBehaviourPoolable) o).Despawn();

    public void Reset(PooledObjectBase po)
    {
        this.pooledObject = po;
        Reset();
    }

    public virtual void Reset()
    {

    }

    public virtual void Free()
    {

    }

    /// <summary>
    /// Reset(po) must run first, because pooledObject stays null until then.
    /// </summary>
    public void Despawn(bool safe = false)
    {
        OnBeforeDespawn();
        pooledObject.Despawn(safe);
        OnDespawn(safe);
    }

    public virtual void OnBeforeDespawn()
    {
    }

    public virtual void OnDespawn(bool safe = false)
    {
        
    }
}
