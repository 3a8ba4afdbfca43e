using System;
using RalroRo.DataStructures;
using UnityEngine;

namespace PoolManagement
{
	/// <summary>
	/// Index holds the object's current slot in its pool's array and is kept up to date by swaps.
	/// </summary>
	public abstract class PooledObjectBase : IDespawn
	{
		#region Public Fields

		public int Index;

		#endregion

		#region Members

		public abstract void Despawn( bool safe = false );

		#endregion
	}
}
