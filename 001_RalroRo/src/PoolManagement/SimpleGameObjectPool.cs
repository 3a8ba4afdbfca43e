using UnityEngine;

namespace PoolManagement
{
	public class SimpleGameObjectPool : GameObjectPool<PooledGameObject>
	{
		protected override PooledGameObject OnCreateNew( GameObject go )
		{
			// The current size is the slot the new item will take once it is added.
			return new PooledGameObject( go, this, size );
		}
	}
}
