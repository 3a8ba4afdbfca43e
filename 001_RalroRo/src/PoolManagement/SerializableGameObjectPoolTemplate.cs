using System;
using RalroRo.DataStructures;
using UnityEngine;

namespace PoolManagement
{
	[Serializable]
	public abstract class SerializableGameObjectPoolTemplate<T> : PoolTemplate<T> where T : SerializablePooledGameObject
	{
		#region Public Fields

		public int PrecacheSize;
		public GameObject ReferenceObject;

		#endregion

		bool isInitialized = false;

		#region Members

		/// <summary>
		/// Destroys all existing copies, then refills the pool with PrecacheSize despawned copies.
		/// </summary>
		public void Precache( Transform parent = null, Action<T> onPreache = null )
		{
			foreach( T pooledGameObject in array )
			{
				if( pooledGameObject.gameObject != null )
				{
					MonoBehaviour.DestroyImmediate( pooledGameObject.gameObject );
				}
			}

			Clear();
			firstAvailableIndex = -1;

			if( PrecacheSize > 0 )
			{
				for( int i = 0; i < PrecacheSize; i++ )
				{
					T pooledGameObject = OnCreateNew( MonoBehaviour.Instantiate( ReferenceObject ) );
					// Add has to come before Despawn so the new item's Index is a valid slot for
					// Sort.
					Add( pooledGameObject );
					pooledGameObject.Despawn();

					if( parent != null )
					{
						pooledGameObject.gameObject.transform.parent = parent;
					}

					if( onPreache != null )
					{
						onPreache( pooledGameObject );
					}
				}

				// Every copy is free, so the free block spans the whole array.
				firstAvailableIndex = 0;
			}

			Trim();
		}


		public T Spawn( Vector3 position )
		{
			T pooledGameObject = Get;

			pooledGameObject.gameObject.transform.position = position;

			//Hookup interface
			pooledGameObject.PoolInterface.Reset( pooledGameObject );

			return pooledGameObject;
		}


		public T Spawn( Vector3 position, Quaternion rotation )
		{
			T pooledGameObject = Get;

			Transform trans = pooledGameObject.gameObject.transform;
			trans.position = position;
			trans.rotation = rotation;

			//Hookup interface
			pooledGameObject.PoolInterface.Reset( pooledGameObject );

			return pooledGameObject;
		}


		public T Get
		{
			get
			{
				// References are rebuilt on first use because serialized data does not keep the
				// interface fields.
				if( !isInitialized )
				{
					InitalizeElements();
				}

				T pooledGameObject;

				if( firstAvailableIndex > -1 && firstAvailableIndex < size )
				{
					pooledGameObject = array[firstAvailableIndex];
					pooledGameObject.OnReuse();
					// The free block shrinks from its front; when the index reaches size no free
					// items remain.
					firstAvailableIndex++;
				}
				else
				{
					pooledGameObject = OnCreateNew( MonoBehaviour.Instantiate( ReferenceObject ) );
					Add( pooledGameObject );

					// A new item means no free items were left, so the free block is marked empty.
					firstAvailableIndex = -1;
				}

				return pooledGameObject;
			}
		}
		
		void InitalizeElements()
		{
			for( int i = 0; i < this.size; i++ )
			{
				this.array[i].SortInterface = this;
				this.array[i].PoolInterface = (IPoolEvents) this.array[i].PoolInterfaceObject;
			}
			
			isInitialized = true;
		}
		

		/// <summary>
		/// Subclasses must override this; the base returns null and Get would then add a null
		/// entry.
		/// </summary>
		protected virtual T OnCreateNew( GameObject go )
		{
			return null;
		}


		public void DespawnAll( bool safe = false )
		{
			// Runs from the end because each Despawn swaps items toward the back of the array.
			for( int i = size - 1; i >= 0; i-- )
			{
				if( ( !safe || array[i].gameObject != null ) && array[i].gameObject.activeInHierarchy )
				{
					array[i].Despawn();
				}
			}
		}


		/// <summary>
		/// Despawns every item even if it is already inactive, calling Free and Sort again for
		/// those.
		/// </summary>
		public void ForceDespawnAll( bool safe = false )
		{
			// With no free block each Sort leaves its item in place, so no item is swapped past the
			// loop.
			firstAvailableIndex = -1;

			for( int i = size - 1; i >= 0; i-- )
			{
				array[i].Despawn();
			}
		}

		#endregion
	}
}
