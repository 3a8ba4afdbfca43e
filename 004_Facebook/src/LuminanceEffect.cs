/*
 * Full-screen luminance post-effect driven by a singleton. StartEffect redirects the game camera
 * into CameraRenderTexture and animates the material's _Parameter through a cancelable timed
 * action. OnPostRender then composes that image through PostprocessMaterial into Buffer and draws
 * Buffer to the screen. StopEffect detaches the camera and animates the parameter back. OnDestroy
 * frees both textures.
 */
using System;
using ActionManagment;
using UnityEngine;

public class LuminanceEffect : BaseSingleton<LuminanceEffect>
{
	/// <summary>
	/// The delegates are static and capture nothing, so the instance is passed in as the object
	/// argument and cast back.
	/// </summary>
	private static Action<object, float> LuminanceFadeUpAction = delegate(object o, float f)
	{
		((LuminanceEffect)o).LuminanceFadeUp(f);
	};

	private static Action<object, float> LuminanceFadeDownAction = delegate(object o, float f)
	{
		((LuminanceEffect)o).LuminanceFadeDown(f);
	};

	private JobCancellationToken LuminanceFadeUpToken;

	private JobCancellationToken LuminanceFadeDownToken;

	public Camera GameCamera;

	public Material PostprocessMaterial;

	public Material SimpleRender;

	public RenderTexture CameraRenderTexture;

	public RenderTexture Buffer;

	public float Duration;

	private bool IsActive;

	private void Start()
	{
		// Both textures are sized to the screen once, with a 24-bit depth buffer.
		this.CameraRenderTexture = new RenderTexture(Screen.width, Screen.height, 24);
		this.Buffer = new RenderTexture(Screen.width, Screen.height, 24);
	}

	/// <summary>
	/// Clears Buffer, then binds its color with the camera texture's depth. The plain copy is drawn
	/// first and the post-processed pass over it; clearing the active target then sends the last
	/// blit to the screen.
	/// </summary>
	private void OnPostRender()
	{
		if (this.IsActive)
		{
			Graphics.SetRenderTarget(this.Buffer);
			GL.Clear(true, true, Color.black);
			Graphics.SetRenderTarget(this.Buffer.colorBuffer, this.CameraRenderTexture.depthBuffer);
			Graphics.Blit(this.CameraRenderTexture, this.SimpleRender);
			Graphics.Blit(this.CameraRenderTexture, this.PostprocessMaterial);
			RenderTexture.active = null;
			Graphics.Blit(this.Buffer, this.SimpleRender);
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
		// The action feeds its progress value f to LuminanceFadeUp over Duration; the token is
		// kept so OnDisable can cancel it.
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

	private void LuminanceFadeUp(float f)
	{
		this.PostprocessMaterial.SetFloat("_Parameter", f);
	}

	private void LuminanceFadeDown(float f)
	{
		// Writes 1 - f, so the parameter falls as the action's progress rises.
		this.PostprocessMaterial.SetFloat("_Parameter", 1f - f);
	}

	private void OnDisable()
	{
		this.LuminanceFadeUpToken.Cancel();
		this.LuminanceFadeDownToken.Cancel();
	}

	private void OnDestroy()
	{
		// The camera is detached before the texture it targets is released and destroyed.
		if (this.GameCamera != null && this.GameCamera.targetTexture == this.CameraRenderTexture)
		{
			this.GameCamera.targetTexture = null;
		}
		if (this.CameraRenderTexture != null)
		{
			this.CameraRenderTexture.Release();
			UnityEngine.Object.Destroy(this.CameraRenderTexture);
		}
		if (this.Buffer != null)
		{
			this.Buffer.Release();
			UnityEngine.Object.Destroy(this.Buffer);
		}
	}

	/// <summary>
	/// Reapplies the render target when the effect is active, for cases where the camera's
	/// targetTexture was reset elsewhere.
	/// </summary>
	public static void Recheck()
	{
		if (BaseSingleton<LuminanceEffect>.HasInstance && BaseSingleton<LuminanceEffect>.Instance.IsActive)
		{
			BaseSingleton<LuminanceEffect>.Instance.GameCamera.targetTexture = BaseSingleton<LuminanceEffect>.Instance.CameraRenderTexture;
		}
	}
}
