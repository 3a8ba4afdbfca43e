namespace PoolManagement
{
	/// <summary>
	/// A pool that moves the object at index into its free block.
	/// </summary>
	public interface ISortable
	{
		void Sort( int index );
	}
}
