using RalroRo.DataStructures;
using UnityEngine;

namespace PoolManagement
{
	/// <summary>
	/// Keeps in-use objects at the front of the array and free ones in a block at the end, starting
	/// at firstAvailableIndex; -1 means none are free.
	/// </summary>
	public abstract class PoolTemplate<T> : ListTemplate<T>, ISortable where T : PooledObjectBase
	{
		#region Constants

		protected const int DEFAULT_INDEX = -1;

		#endregion

		#region Private Fields

		[SerializeField]
		protected int firstAvailableIndex = -1;

		#endregion

		#region Members

		public void Sort( int index )
		{
			// No free block yet, so the despawned object moves to the last slot and starts the
			// block.
			if( firstAvailableIndex == -1 )
			{
				int lastIndex = size - 1;

				if( index != lastIndex )
				{
					Swap( index, lastIndex );
				}

				firstAvailableIndex = lastIndex;
				return;
			}

			// Grows the free block by one toward the front; at index 0 every object is already
			// free and nothing changes.
			if( firstAvailableIndex > -1 && firstAvailableIndex > 0 )
			{
				int swapIndex = firstAvailableIndex - 1;

				if( index != swapIndex )
				{
					Swap( index, swapIndex );
				}

				firstAvailableIndex = swapIndex;
			}
		}


		public void Swap( int first, int second )
		{
			T placehold = array[first];
			array[first] = array[second];
			array[second] = placehold;
			// Both moved items get their Index rewritten so later Sort calls can find them.
			placehold.Index = second;
			array[first].Index = first;
		}


		public void ClearCache()
		{
			firstAvailableIndex = -1;
			Clear();
		}
		#endregion
	}
}
