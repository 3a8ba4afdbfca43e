/*
 * Before the camera renders, redirects it into a temporary screen-sized texture; after rendering,
 * blits that through mat with Blend as _Parameter into a second temporary texture, draws the
 * result to the screen and releases both. FadeIn and FadeOut tween Blend and toggle the component.
 */
using UnityEngine;

public class PostRenderLuminance : BaseBehaviour
{
	public Material mat;
	[Range(0, 1)]
	public float Blend;
	public RenderTexture mainSceneRT;
	public RenderTexture rayMarchRT;
	public Camera LuminanceCamera;

	private void OnPreRender()
	{
		mainSceneRT = RenderTexture.GetTemporary(Screen.width, Screen.height, 24);
		LuminanceCamera.targetTexture = mainSceneRT;
	}

	private void OnPostRender()
	{
		rayMarchRT = RenderTexture.GetTemporary(Screen.width, Screen.height, 24);
		mat.SetFloat("_Parameter", Blend);
		Graphics.Blit(mainSceneRT, rayMarchRT, mat);
		// The camera target is cleared before the final Blit to null, which writes to the screen.
		LuminanceCamera.targetTexture = null;
		Graphics.Blit(rayMarchRT, (RenderTexture)null);
		RenderTexture.ReleaseTemporary(mainSceneRT);
		RenderTexture.ReleaseTemporary(rayMarchRT);
	}

	public void FadeOut(float Duration = 1, bool unscaled = true)
	{
		ActionTween.Start(this, p => Blend = p, -Duration, () => enabled = false, unscaled);
	}

	public void FadeIn()
	{
		enabled = true;
		ActionTween.Start(this, p => Blend = p, 1);
	}

	public override void EditorSetup()
	{
		base.EditorSetup();
		LuminanceCamera = GetComponent<Camera>();
	}
}
