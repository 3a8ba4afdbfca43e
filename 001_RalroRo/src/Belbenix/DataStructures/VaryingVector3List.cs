using UnityEngine;

namespace Belbenix.DataStructures
{
	public class VaryingVector3List : VaryingList<Vector3>
	{
	}
}
