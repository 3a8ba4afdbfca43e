using UnityEngine;

namespace PoolManagement
{
	public abstract class SerializablePooledObjectBase : SortablePooledObjectBase
	{
		/// <summary>
		/// Serializable copy of the IPoolEvents component, used to restore PoolInterface.
		/// </summary>
		public Object PoolInterfaceObject;

		public SerializablePooledObjectBase( int index ) : base( index )
		{
		}


		protected override void OnFinalizeObject()
		{
			base.OnFinalizeObject();
		}
	}
}
