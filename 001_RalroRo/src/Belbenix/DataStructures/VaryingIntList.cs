/*
 * Binds the varying list to Int32 elements and adds no members.
 */
namespace Belbenix.DataStructures
{
	public class VaryingIntList : VaryingList<System.Int32> 
	{
	}
}
