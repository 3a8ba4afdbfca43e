/*
 * Binds the varying list to Color elements and adds no members.
 */
using UnityEngine;

namespace Belbenix.DataStructures
{
	public class VaryingColorList : VaryingList<Color>
	{
	}
}
