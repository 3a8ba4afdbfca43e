using UnityEngine;

namespace PoolManagement
{
	/// <summary>
	/// A sortable pool wrapper over a Gameobject. The current best way to make use of a Gameobject
	/// in this framework
	/// </summary>
	public class PooledGameObject : SortablePooledObjectBase
	{
		/// <summary>
		/// Gameobject being pooled
		/// </summary>
		public GameObject gameObject;


		public PooledGameObject( GameObject o, ISortable sortInterface, int i ) : base( i )
		{
			this.gameObject = o;
			// PoolInterface stays null when the object has no IPoolEvents component, and Despawn
			// and Spawn then throw.
			this.PoolInterface = o.GetComponent( typeof(IPoolEvents) ) as IPoolEvents;
			this.SortInterface = sortInterface;
		}


		public override void OnReuse()
		{
			base.OnReuse();
			this.gameObject.SetActive( true );
		}


		/// <summary>
		/// With safe set, an already destroyed object is skipped instead of throwing; the pool is
		/// still re-sorted first by the base Despawn.
		/// </summary>
		protected override void OnDespawn( bool safe )
		{
			base.OnDespawn( safe );

			if( safe && this.gameObject == null )
				return;

			this.gameObject.SetActive( false );
		}


		protected override void OnFinalizeObject()
		{
			base.OnFinalizeObject();
			this.gameObject = null;
		}
	}
}
