using System.Collections.Generic;
using UnityEngine;

namespace PoolManagement
{
	/// <summary>
	/// Static entry point that loads prefabs by name, creates copies and hands out pooled instances
	/// keyed by object name.
	/// </summary>
	public static class ObjectPool
	{
		#region Private Fields

		private static Quaternion baseQuaternion = Quaternion.identity;

		/// <summary>
		/// Caches loaded prefabs by resource path so each path is loaded from Resources at most
		/// once.
		/// </summary>
		public static Dictionary<string, GameObject> cachedGameObjects = new Dictionary<string, GameObject>();

		/// <summary>
		/// One pool per object name; copies whose names match share a pool.
		/// </summary>
		public static Dictionary<string, SimpleGameObjectPool> pooledObjects = new Dictionary<string, SimpleGameObjectPool>();

		#endregion

		#region Members

		public static GameObject GetGameObject( string gameObjectName )
		{
			GameObject go;

			// A failed load still caches null under that name, so later calls return null without
			// reloading.
			if( !cachedGameObjects.TryGetValue( gameObjectName, out go ) )
			{
				go = Resources.Load<GameObject>( gameObjectName );
				cachedGameObjects.Add( gameObjectName, go );
			}

			return go;
		}


		public static GameObject Instantiate( string gameObjectName )
		{
			GameObject go = MonoBehaviour.Instantiate( GetGameObject( gameObjectName ) );
			// Copies are renamed to the requested name so their pool key matches the prefab's key
			// rather than ending in "(Clone)".
			go.name = gameObjectName;
			return go;
		}


		public static GameObject Instantiate( GameObject gameObject )
		{
			GameObject go = MonoBehaviour.Instantiate( gameObject );
			go.name = gameObject.name;
			return go;
		}


		public static T Instantiate<T>( string gameObjectName, Vector3 position ) where T : Component
		{
			// Uses the identity rotation; returns null when the copy has no component of type T.
			return Instantiate( gameObjectName, position, baseQuaternion ).GetComponent<T>();
		}


		public static GameObject Instantiate( string gameObjectName, Vector3 position )
		{
			GameObject go = MonoBehaviour.Instantiate( GetGameObject( gameObjectName ), position, baseQuaternion );
			go.name = gameObjectName;
			return go;
		}


		public static T Instantiate<T>( string gameObjectName, Vector3 position, Quaternion rotation ) where T : Component
		{
			return Instantiate( gameObjectName, position, rotation ).GetComponent<T>();
		}


		public static GameObject Instantiate( string gameObjectName, Vector3 position, Quaternion rotation )
		{
			GameObject go = MonoBehaviour.Instantiate( GetGameObject( gameObjectName ), position, rotation );
			go.name = gameObjectName;
			return go;
		}


		public static T Instantiate<T>( GameObject gameObject, Vector3 position ) where T : Component
		{
			return Instantiate( gameObject, position, baseQuaternion ).GetComponent<T>();
		}


		public static GameObject Instantiate( GameObject gameObject, Vector3 position )
		{
			GameObject go = MonoBehaviour.Instantiate( gameObject, position, baseQuaternion );
			go.name = gameObject.name;
			return go;
		}


		public static T Instantiate<T>( GameObject gameObject, Vector3 position, Quaternion rotation ) where T : Component
		{
			return Instantiate( gameObject, position, rotation ).GetComponent<T>();
		}


		public static GameObject Instantiate( GameObject gameObject, Vector3 position, Quaternion rotation )
		{
			GameObject go = MonoBehaviour.Instantiate( gameObject, position, rotation );
			go.name = gameObject.name;
			return go;
		}


		public static void Precache( string gameObjectName, int amount )
		{
			Precache( GetGameObject( gameObjectName ), amount );
		}


		public static void Precache( GameObject gameObject, int amount )
		{
		}


		public static T Spawn<T>( string gameObjectName, Vector3 position ) where T : Component
		{
			return Spawn( GetGameObject( gameObjectName ), null, position, baseQuaternion ).GetComponent<T>();
		}


		public static GameObject Spawn( string gameObjectName, Vector3 position )
		{
			return Spawn( GetGameObject( gameObjectName ), null, position, baseQuaternion );
		}


		public static T Spawn<T>( string gameObjectName, Transform parent, Vector3 position ) where T : Component
		{
			return Spawn( GetGameObject( gameObjectName ), parent, position, baseQuaternion ).GetComponent<T>();
		}


		public static GameObject Spawn( string gameObjectName, Transform parent, Vector3 position )
		{
			return Spawn( GetGameObject( gameObjectName ), parent, position, baseQuaternion );
		}


		public static T Spawn<T>( string gameObjectName, Transform parent, Vector3 position, Quaternion rotation ) where T : Component
		{
			return Spawn( GetGameObject( gameObjectName ), parent, position, rotation ).GetComponent<T>();
		}


		public static GameObject Spawn( string gameObjectName, Transform parent, Vector3 position, Quaternion rotation )
		{
			return Spawn( GetGameObject( gameObjectName ), parent, position, rotation );
		}


		public static T Spawn<T>( GameObject gameObject, Transform parent, Vector3 position, Quaternion rotation ) where T : Component
		{
			return Spawn( gameObject, parent, position, rotation ).GetComponent<T>();
		}


		/// <summary>
		/// Reuses a free pooled copy or creates one, then places it; the reset callback runs only
		/// after the transform is set so it sees the final position.
		/// </summary>
		public static GameObject Spawn( GameObject gameObject, Transform parent, Vector3 position, Quaternion rotation )
		{
			PooledGameObject po = GetPooledGameObject( gameObject );

			Transform t = po.gameObject.transform;
			// Assigning parent keeps the world transform, so position is then set in world space
			// while rotation is set relative to the new parent.
			t.parent = parent;
			t.position = position;
			t.localRotation = rotation;
			// Throws if the prefab has no component implementing IPoolEvents, since the wrapper
			// stores null in that case.
			po.PoolInterface.Reset( po );

			return po.gameObject;
		}


		public static T SpawnUI<T>( string gameObjectName, Transform parent, Vector3 position, Quaternion rotation ) where T : Component
		{
			return SpawnUI( GetGameObject( gameObjectName ), parent, position, rotation ).GetComponent<T>();
		}


		public static GameObject SpawnUI( string gameObjectName, Transform parent, Vector3 position, Quaternion rotation )
		{
			return SpawnUI( GetGameObject( gameObjectName ), parent, position, rotation );
		}


		public static GameObject SpawnUI( GameObject gameObject, Transform parent, Vector3 position, Quaternion rotation )
		{
			PooledGameObject po = GetPooledGameObject( gameObject );

			RectTransform t = po.gameObject.GetComponent<RectTransform>();
			// SetParent with true keeps the world position before it is overwritten on the next
			// line.
			t.SetParent( parent, true );
			t.position = position;
			t.localRotation = rotation;

			po.PoolInterface.Reset( po );

			return po.gameObject;
		}


		/// <summary>
		/// Pools are keyed by the prefab's name, so two different prefabs with the same name share
		/// a pool.
		/// </summary>
		public static PooledGameObject GetPooledGameObject( GameObject go )
		{
			SimpleGameObjectPool pool;
			string goName = go.name;

			if( !pooledObjects.TryGetValue( goName, out pool ) )
			{
				pooledObjects.Add( goName, pool = new SimpleGameObjectPool() );
			}

			return pool.Get( go );
		}


		/// <summary>
		/// Empties every pool's bookkeeping; the pool entries themselves stay in the dictionary.
		/// </summary>
		public static void ClearCache()
		{
			foreach( var pooledObject in pooledObjects )
			{
				pooledObject.Value.ClearCache();
			}
		}

		#endregion
	}
}
