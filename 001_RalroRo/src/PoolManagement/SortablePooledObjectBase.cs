using UnityEngine;

namespace PoolManagement
{
	public abstract class SortablePooledObjectBase : PooledObjectBase
	{
		#region Public Fields

		public IPoolEvents PoolInterface;
		public ISortable SortInterface;

		#endregion

		#region Constructors

		public SortablePooledObjectBase( int index )
		{
			Index = index;
		}

		#endregion

		#region Members

		/// <summary>
		/// Order matters: Free notifies the object, Sort moves it into the free block, then
		/// OnDespawn deactivates it.
		/// </summary>
		public override void Despawn( bool safe = false )
		{
			PoolInterface.Free();
			SortInterface.Sort( Index );
			OnDespawn( safe );
		}


		/// <summary>
		/// Drops the pool references so a cleared item no longer points back at its pool.
		/// </summary>
		public void FinalizeObject()
		{
			PoolInterface = null;
			SortInterface = null;
			OnFinalizeObject();
		}


		protected virtual void OnDespawn( bool safe = false )
		{
		}


		protected virtual void OnFinalizeObject()
		{
		}


		public virtual void OnReuse()
		{
		}


		public virtual void OnPrecache()
		{
		}

		#endregion
	}
}
