// Stand-in for Unity's Rendering.GraphicsDeviceType: the stand-in has no graphics device.
namespace UnityEngine.Rendering
{
	public enum GraphicsDeviceType
	{
		Null = 4
	}
}
