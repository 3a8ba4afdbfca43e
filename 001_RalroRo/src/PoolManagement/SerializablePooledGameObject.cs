using UnityEngine;

namespace PoolManagement
{
	/// <summary>
	/// A sortable pool wrapper over a Gameobject. The current best way to make use of a Gameobject
	/// in this framework
	/// </summary>
	public class SerializablePooledGameObject : SerializablePooledObjectBase
	{
		/// <summary>
		/// Gameobject being pooled
		/// </summary>
		public GameObject gameObject;
		/// <summary>
		/// Cached so callers can avoid looking up the GameObject's transform again.
		/// </summary>
		public Transform transform;


		public SerializablePooledGameObject( GameObject o, ISortable sortInterface, int i ) : base( i )
		{
			gameObject = o;
			transform = o.transform;
			// Keeps the component as a UnityEngine.Object so it can be serialized; the interface
			// field is filled from it again after loading.
			PoolInterfaceObject = o.GetComponent( typeof(IPoolEvents) );
			PoolInterface = (IPoolEvents) PoolInterfaceObject;
			SortInterface = sortInterface;
		}

		public override void OnReuse()
		{
			base.OnReuse();
			gameObject.SetActive( true );
		}


		protected override void OnDespawn( bool safe = false )
		{
			base.OnDespawn( safe );

			// Safe mode skips objects that were destroyed outside the pool.
			if( safe && gameObject == null )
				return;

			gameObject.SetActive( false );
		}


		protected override void OnFinalizeObject()
		{
			base.OnFinalizeObject();
			gameObject = null;
		}
	}


	/// <summary>
	/// Also caches one component of type T, or null when the object has none.
	/// </summary>
	public class SerializablePooledGameObjectWithScript<T> : SerializablePooledGameObject where T : Component
	{
		public T Script;

		public SerializablePooledGameObjectWithScript( GameObject o, ISortable sortInterface, int i ) : base( o, sortInterface, i )
		{
			this.Script = o.GetComponent<T>();
		}

		protected override void OnFinalizeObject()
		{
			base.OnFinalizeObject();
			Script = null;
		}
	}
}
