namespace PoolManagement
{
	/// <summary>
	/// Component of a pooled object that hears when the pool hands it out (Reset) and takes it
	/// back (Free).
	/// </summary>
	public interface IPoolEvents
	{
		void Reset( PooledObjectBase po );

		void Free();
	}
}
