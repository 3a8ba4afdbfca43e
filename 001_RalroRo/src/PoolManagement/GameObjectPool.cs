using UnityEngine;

namespace PoolManagement
{
	/// <summary>
	/// Pool of copies of a prefab given at Get time, for pools made at runtime (see ObjectPool);
	/// free copies are reused before new ones are made.
	/// </summary>
	public abstract class GameObjectPool<T> : PoolTemplate<T> where T : SortablePooledObjectBase
	{
		#region Members

		public T Get( GameObject prefab )
		{
			T pooledObject;

			if( firstAvailableIndex > -1 && firstAvailableIndex < size )
			{
				pooledObject = array[firstAvailableIndex];
				pooledObject.OnReuse();
				// The free block shrinks from its front.
				firstAvailableIndex++;
			}
			else
			{
				GameObject go = MonoBehaviour.Instantiate( prefab );
				go.name = prefab.name;
				pooledObject = OnCreateNew( go );
				Add( pooledObject );

				// A new item means no free items were left.
				firstAvailableIndex = -1;
			}

			return pooledObject;
		}


		protected abstract T OnCreateNew( GameObject go );

		#endregion
	}
}
