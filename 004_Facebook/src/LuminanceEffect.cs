using System;
using ActionManagment;
using UnityEngine;

public class LuminanceEffect : BaseSingleton<LuminanceEffect>
{
	private static global::System.Action<global::System.Object, global::System.Single> LuminanceFadeUpAction = delegate(global::System.Object o, global::System.Single f)
	{
		((LuminanceEffect)o).LuminanceFadeUp(f);
	};

	private static global::System.Action<global::System.Object, global::System.Single> LuminanceFadeDownAction = delegate(global::System.Object o, global::System.Single f)
	{
		((LuminanceEffect)o).LuminanceFadeDown(f);
	};

	private ActionManagment.JobCancellationToken LuminanceFadeUpToken;

	private ActionManagment.JobCancellationToken LuminanceFadeDownToken;

	public global::UnityEngine.Camera GameCamera;

	public global::UnityEngine.Material PostprocessMaterial;

	public global::UnityEngine.Material SimpleRender;

	public global::UnityEngine.RenderTexture CameraRenderTexture;

	public global::UnityEngine.RenderTexture Buffer;

	public global::System.Single Duration;

	private global::System.Boolean IsActive;

	private void Start()
	{
		this.CameraRenderTexture = new global::UnityEngine.RenderTexture(global::UnityEngine.Screen.width, global::UnityEngine.Screen.height, 24);
		this.Buffer = new global::UnityEngine.RenderTexture(global::UnityEngine.Screen.width, global::UnityEngine.Screen.height, 24);
	}

	private void OnPostRender()
	{
		if (this.IsActive)
		{
			global::UnityEngine.Graphics.SetRenderTarget(this.Buffer);
			global::UnityEngine.GL.Clear(true, true, global::UnityEngine.Color.black);
			global::UnityEngine.Graphics.SetRenderTarget(this.Buffer.colorBuffer, this.CameraRenderTexture.depthBuffer);
			global::UnityEngine.Graphics.Blit(this.CameraRenderTexture, this.SimpleRender);
			global::UnityEngine.Graphics.Blit(this.CameraRenderTexture, this.PostprocessMaterial);
			global::UnityEngine.RenderTexture.active = null;
			global::UnityEngine.Graphics.Blit(this.Buffer, this.SimpleRender);
		}
	}

	public void StartEffect()
	{
		if (this.GameCamera == null)
		{
			return;
		}
		this.GameCamera.targetTexture = this.CameraRenderTexture;
		this.IsActive = true;
		this.LuminanceFadeUpToken = ActionManager.CancelableAction(LuminanceEffect.LuminanceFadeUpAction, this, this.Duration, true);
	}

	public void StopEffect()
	{
		if (this.GameCamera == null)
		{
			return;
		}
		this.GameCamera.targetTexture = null;
		this.IsActive = false;
		this.LuminanceFadeDownToken = ActionManager.CancelableAction(LuminanceEffect.LuminanceFadeDownAction, this, this.Duration, true);
	}

	private void LuminanceFadeUp(global::System.Single f)
	{
		this.PostprocessMaterial.SetFloat("_Parameter", f);
	}

	private void LuminanceFadeDown(global::System.Single f)
	{
		this.PostprocessMaterial.SetFloat("_Parameter", 1f - f);
	}

	private void OnDisable()
	{
		this.LuminanceFadeUpToken.Cancel();
		this.LuminanceFadeDownToken.Cancel();
	}

	private void OnDestroy()
	{
		if (this.GameCamera != null && this.GameCamera.targetTexture == this.CameraRenderTexture)
		{
			this.GameCamera.targetTexture = null;
		}
		if (this.CameraRenderTexture != null)
		{
			this.CameraRenderTexture.Release();
			global::UnityEngine.Object.Destroy(this.CameraRenderTexture);
		}
		if (this.Buffer != null)
		{
			this.Buffer.Release();
			global::UnityEngine.Object.Destroy(this.Buffer);
		}
	}

	public static void Recheck()
	{
		if (BaseSingleton<LuminanceEffect>.HasInstance && BaseSingleton<LuminanceEffect>.Instance.IsActive)
		{
			BaseSingleton<LuminanceEffect>.Instance.GameCamera.targetTexture = BaseSingleton<LuminanceEffect>.Instance.CameraRenderTexture;
		}
	}
}
