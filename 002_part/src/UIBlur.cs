/*
 * Captures the frame from every active camera into a screen-sized snapshot, blurs it with repeated
 * shader passes, and fades the blurred layer in or out. StartBlur takes the snapshot at the end of
 * a frame, blurs it twice and fades in, while StopBlur fades out. The snapshot lives in
 * renderTextureOriginal until fade-in ends, and the blurred result lives in renderTexture until
 * fade-out ends.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UIBlur : RalroRoSingleton<UIBlur> {

    public CanvasGroup BackGround;
    public RawImage BackgroundTexture;
    public RawImage BackgroundOriginalTexture;
    public RenderTexture renderTextureOriginal;
    public RenderTexture renderTexture;
    public Camera Camera;
    /// <summary>
    /// Counts ApplyBlur calls since the last snapshot, and each call widens passes 1 and 2 by this
    /// amount.
    /// </summary>
    private int IterationOffset;
    public Material blurMaterial;
    [Range(0, 10)]
    public float blurSize = 3.0f;
    public Coroutine RenderBlur() {
        return StartCoroutine(RenderBlurCoroutine());
    }
    private IEnumerator RenderBlurCoroutine() {
        yield return new WaitForEndOfFrame();
        InternalRenderBlur();
    }
    private void InternalRenderBlur() {
        IterationOffset = 0;
        var width = Screen.width;
        var height = Screen.height;
        // The blur layers and Camera are switched off first so the snapshot holds only the other
        // cameras' output, since Camera.allCameras lists only enabled cameras.
        BackgroundOriginalTexture.gameObject.SetActive(false);
        BackGround.gameObject.SetActive(false);
        Camera.enabled = false;
        renderTextureOriginal = RenderTexture.GetTemporary(width, height, 24);
        RenderTexture.active = renderTextureOriginal;
        renderTextureOriginal.filterMode = FilterMode.Bilinear;
        foreach (var item in Camera.allCameras) {
            if (item.isActiveAndEnabled) {
                item.targetTexture = renderTextureOriginal;
                item.Render();
                item.targetTexture = null;
            }
        }
        BackgroundOriginalTexture.texture = renderTextureOriginal;
        Camera.enabled = true;
        RenderTexture.active = null;
        BackgroundOriginalTexture.gameObject.SetActive(true);
    }
    public void ApplyBlur() {
        var iterationOffset = IterationOffset * 1.0f;
        blurMaterial.SetVector("_Parameter", new Vector4(blurSize, -blurSize, 0.0f, 0.0f));
        var width = Screen.width;
        var height = Screen.height;

        // The first call after a snapshot starts from renderTextureOriginal, so RenderBlur must
        // have run. Later calls blur the previous result again.
        if (renderTexture == null) {
            renderTexture = RenderTexture.GetTemporary(width, height, 24);
            renderTexture.filterMode = FilterMode.Bilinear;
            Graphics.Blit(renderTextureOriginal, renderTexture, blurMaterial, 0);
        }
        else {
            RenderTexture renderTextureTemp = RenderTexture.GetTemporary(width, height, 24);
            renderTextureTemp.filterMode = FilterMode.Bilinear;
            Graphics.Blit(renderTexture, renderTextureTemp, blurMaterial, 0);
            RenderTexture.ReleaseTemporary(renderTexture);
            renderTexture = renderTextureTemp;
        }

        // With blurSize 3, the first ApplyBlur after a snapshot runs passes 1 and 2 with (3, -3),
        // and the second runs them with (4, -4).
        blurMaterial.SetVector("_Parameter", new Vector4(blurSize + iterationOffset, -blurSize - iterationOffset, 0.0f, 0.0f));
        RenderTexture renderTextureTemp0 = RenderTexture.GetTemporary(width, height, 24);
        renderTextureTemp0.filterMode = FilterMode.Bilinear;
        Graphics.Blit(renderTexture, renderTextureTemp0, blurMaterial, 1);
        // Each pass writes into a fresh temporary and releases the old one, so only the newest
        // result stays allocated.
        RenderTexture.ReleaseTemporary(renderTexture);
        renderTexture = renderTextureTemp0;
        renderTextureTemp0 = RenderTexture.GetTemporary(width, height, 24);
        renderTextureTemp0.filterMode = FilterMode.Bilinear;
        Graphics.Blit(renderTexture, renderTextureTemp0, blurMaterial, 2);
        RenderTexture.ReleaseTemporary(renderTexture);
        renderTexture = renderTextureTemp0;
        BackgroundTexture.texture = renderTexture;
        IterationOffset++;
    }
    public Coroutine FadeIn(float s) {
        return StartCoroutine(FadeInCoroutine(s));
    }
    private IEnumerator FadeInCoroutine(float s) {
        BackGround.gameObject.SetActive(true);
        float i = 0.0f;
        // Unscaled time keeps the fade running when Time.timeScale is 0. s is the duration in
        // seconds, and an s of 0 makes i infinite, which ends the loop after one frame.
        while (i < 1.0f) {
            i += Time.unscaledDeltaTime / s;
            BackGround.alpha = i;
            yield return null;
        }
        BackGround.alpha = 1.0f;
        // Once the blurred layer is opaque, the snapshot is no longer visible, so it is hidden and
        // its temporary is released.
        BackgroundOriginalTexture.gameObject.SetActive(false);
        RenderTexture.ReleaseTemporary(renderTextureOriginal);
        renderTextureOriginal = null;
    }
    public Coroutine FadeOut(float s) {
        return StartCoroutine(FadeOutCoroutine(s));
    }
    private IEnumerator FadeOutCoroutine(float s) {
        float i = 1.0f;
        while (i > 0.0f) {
            i -= Time.unscaledDeltaTime / s;
            BackGround.alpha = i;
            yield return null;
        }
        BackGround.alpha = 0.0f;
        BackGround.gameObject.SetActive(false);
        // With renderTexture cleared, the next ApplyBlur starts again from a fresh snapshot.
        RenderTexture.ReleaseTemporary(renderTexture);
        renderTexture = null;
        Camera.enabled = false;
    }

    internal void StartBlur() {
        StartCoroutine(Sequence());
    }
    private IEnumerator Sequence () {
        yield return RenderBlur();
        ApplyBlur();
        ApplyBlur();
        // FadeIn is not waited on, so this coroutine ends while the fade keeps running.
        FadeIn(1);
    }

    internal void StopBlur() {
        StartCoroutine(SequenceStop());
    }
    private IEnumerator SequenceStop() {
        yield return FadeOut(1);
    }

}
