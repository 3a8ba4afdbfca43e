// Stand-in for Unity's CameraClearFlags.
namespace UnityEngine
{
	public enum CameraClearFlags
	{
		Skybox = 1,
		Depth = 3
	}
}
