// Stand-in for Unity's Collider2D: no physics runs; holds its flags.
namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
	}
}
