using UnityEngine;

namespace Belbenix.DataStructures
{
	public class VaryingVector4List : VaryingList<Vector4>
	{
	}
}
