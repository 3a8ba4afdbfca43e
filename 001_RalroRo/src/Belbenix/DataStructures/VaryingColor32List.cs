/*
 * Binds the varying list to Color32 elements and adds no members.
 */
using UnityEngine;

namespace Belbenix.DataStructures
{
	public class VaryingColor32List : VaryingList<Color32>
	{
	}
}
