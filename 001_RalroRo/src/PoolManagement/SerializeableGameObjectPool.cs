using System;
using UnityEngine;

namespace PoolManagement
{
	[Serializable]
	public class SerializeableGameObjectPool : SerializableGameObjectPoolTemplate<SerializablePooledGameObject>
	{
		protected override SerializablePooledGameObject OnCreateNew( GameObject go )
		{
			// The new item's index is the current size, which is the slot Add will give it.
			return new SerializablePooledGameObject( go, this, size );
		}
	}
}
