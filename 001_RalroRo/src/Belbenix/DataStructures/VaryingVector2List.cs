using UnityEngine;

namespace Belbenix.DataStructures
{
	public class VaryingVector2List : VaryingList<Vector2>
	{
	}
}
