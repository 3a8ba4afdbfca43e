using System;
using UnityEngine;
using UnityEngine.Rendering;

/// <summary>
/// Exposes this camera's pre-cull and post-render events as assignable callbacks.
/// </summary>
public class GlobalProjectorLightCamera : MonoBehaviour {
	public Action PreCullCallback;
	public Action PostRenderCallback;

	/// <summary>
	/// Unity calls this only for components on a GameObject that has a Camera.
	/// </summary>
	void OnPreCull()
	{
		if (PreCullCallback != null)
			PreCullCallback();
	}

	void OnPostRender()
	{
		if (PostRenderCallback != null)
			PostRenderCallback();
	}

}
