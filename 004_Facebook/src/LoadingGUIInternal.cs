/*
 * A loading overlay that fades a canvas group and an arrow material's alpha in and out in steps of
 * 0.05 per frame, about 20 frames for each fade. Initialize and OnFinish are the entry points that
 * wrap FadeIn and FadeOut, and OnProgressChanged shows the current step's name.
 */
using UnityEngine;
using System.Collections;
using ActionManagment;

[RalroRo.Attributes.RalroRoSingleton(LoadFromPrefab = true,PrefabName = "GUI/Menu/LoadingMaskGUI",DontDestroyOnLoad = false)]
public class LoadingGUIInternal : RalroRoSingleton<LoadingGUIInternal> , ILoadingGUI {
	private const string TINT_COLOR_SHADER_FIELD = "_TintColor";
	public Color TreeMotionColor;
	public UnityEngine.UI.Text LoadingText;
	
	public UnityEngine.UI.Text[] texts;

	public CanvasGroup CGroup;

	bool loaded;
	public UnityEngine.UI.Image BackgroundImage;
	public Renderer ArrowRenderer;
	public Camera CurrentCamera;
	void Awake() {
	}
	
	static Coroutine currentFadeCoroutine;
	
	void StartFadeIn(System.Action onFinish) { 
		StartCoroutine(FadeIn(onFinish));
	}
	public IEnumerator FadeIn(System.Action onFinish) {
		Color arrowColor = ArrowRenderer.sharedMaterial.color.SetAlpha(0f);
		// Changing sharedMaterial affects every renderer that uses this material.
		ArrowRenderer.sharedMaterial.color = arrowColor;
		float t = 0f;
		while(t < 1f) {
			t +=0.05f;
			CGroup.alpha = t;
			ArrowRenderer.sharedMaterial.color = arrowColor.SetAlpha(t);
			yield return null;
		}
		// The flag is cleared once the overlay is fully shown.
		IsDepthCamera = false;
		if(onFinish != null) {
			onFinish();
		}
	}
	
	public static bool IsDepthCamera = false;
	
	public IEnumerator FadeOut() {
		// Set before the fade so the camera only clears depth while the overlay fades away.
		CurrentCamera.clearFlags = CameraClearFlags.Depth;
		Color arrowColor = ArrowRenderer.sharedMaterial.color.SetAlpha(1f);
		ArrowRenderer.sharedMaterial.color = arrowColor;
		float t = 1f;
		while(t > 0f) {
			t -=0.05f;
			ArrowRenderer.sharedMaterial.color = arrowColor.SetAlpha(t);
			CGroup.alpha = t;
			yield return null;
		}
		// Forces exactly zero alpha, since repeated steps of 0.05 may not land on 0.
		ArrowRenderer.sharedMaterial.color = arrowColor.SetAlpha(0f);
	}
	
	public IEnumerator Initialize(){
		yield return FadeIn(null);
	}
	
	public void OnProgressChanged(float progress, string Name) {
		// The progress value is not shown; only the step name followed by an ellipsis appears.
		LoadingText.text = Name+"...";
	}
	
	public IEnumerator OnFinish() {
		 yield return FadeOut();
	}
}
