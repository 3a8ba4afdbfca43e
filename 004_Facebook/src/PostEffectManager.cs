/*
 * Freezes the game view behind UI panels. The source cameras are rendered once into a full-screen
 * RenderTexture that is shown on a RawImage, and the result can be blurred into a second RawImage.
 * The live cameras stay disabled until ClearBlur turns them back on. Every RenderTexture left on
 * screen is kept in Pool so FreeResources can release it. StartBlur and ClearBlur bracket each
 * use, and ClearBlur also cancels a StartBlur that is still pending.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Blur parameters for one use: downsample is a right-shift amount, blurSize is the shader offset,
/// and iterations is the number of extra two-pass rounds.
/// </summary>
[System.Serializable]
public class PostEffectSetting
{
    public bool UseBlur = false;
    [Range(0.0f, 2.0f)]
    public int downsample = 1;

    [Range(0.0f, 10.0f)]
    public float blurSize = 3.0f;

    [Range(0, 5)]
    public int iterations = 1;
}

public class PostEffectManager : RalroRoSingleton<PostEffectManager>
{
    /// <summary>
    /// Depth-buffer bits for every RenderTexture created here.
    /// </summary>
    const int PostEffectDepth = 24;
    const string SHADER_PARAMATER = "_Parameter";
    public Camera[] SourceCameras;
    public Camera[] DisableCameras;
    public Camera RenderCamera;
    public RawImage[] BackgroundTextures;
    public Material blurMaterial = null;
    public Material luminanceMaterial = null;
    public PostEffectSetting PanelSettings;
    public PostEffectSetting EndGameSettings;
    public GameObject CanvasGO;
    public List<RenderTexture> Pool = new List<RenderTexture>();
    public static YieldInstruction WaitForEOF = new WaitForEndOfFrame();
    Coroutine FadeInCoroutine;
    PostEffectSetting setting;

    public void StartBlur()
    {
        StartBlur(PanelSettings);
    }
    public void StartBlur(PostEffectSetting s)
    {
        setting = s;
        FadeInCoroutine = StartCoroutine(StartBlurEnumerator(setting));
    }

    /// <summary>
    /// Waits for the end of the frame before capturing the cameras. The snapshot goes to image 0
    /// and the blurred result to image 1.
    /// </summary>
    IEnumerator StartBlurEnumerator(PostEffectSetting setting)
    {
        yield return WaitForEOF;
        CanvasGO.SetActive(true);
        RenderBlur(setting, 0);
        if (setting.UseBlur)
        {
            ApplyBlur(setting, 0, 1);
        }
    }

    public void EndBlur()
    {
        ClearBlur();
    }

    /// <summary>
    /// Releases and forgets every pooled texture. With warning set, it logs an error if any
    /// textures were still held, which means the previous blur was never cleared.
    /// </summary>
    public void FreeResources(bool warning = false)
    {
        if (warning && Pool.Count > 0)
        {
            Debug.LogError("Uncleared blur effects!");
        }

        for (int i = 0, l = Pool.Count; i < l; i++)
        {
            Pool[i].Release();
            Destroy(Pool[i]);
            Pool[i] = null;
        }
        Pool.Clear();
    }

    /// <summary>
    /// First frees any pooled textures left from an earlier blur. The source cameras are then
    /// disabled and rendered by hand, one by one, into the same texture. Later cameras in the array
    /// therefore draw over earlier ones, and the captured frame stays on screen. The source cameras
    /// and DisableCameras stay off until ClearBlur re-enables them.
    /// </summary>
    public void RenderBlur(PostEffectSetting setting, int imageIndex)
    {
        int w = Screen.width;
        int h = Screen.height;
        FreeResources(true);

        //render workaround
        RenderCamera.enabled = false;

        RenderTexture renderTexture = new RenderTexture(w, h, PostEffectDepth);
        renderTexture.Create();
        renderTexture.filterMode = FilterMode.Bilinear;


        if (DisableCameras != null)
        {
            for (int i = 0, l = DisableCameras.Length; i < l; i++)
            {
                if (DisableCameras[i] == null)
                    continue;
                DisableCameras[i].enabled = false;
            }
        }
        for (int i = 0, l = SourceCameras.Length; i < l; i++)
        {
            if (SourceCameras[i] == null)
                continue;
            var clearFlags = SourceCameras[i].clearFlags;
            SourceCameras[i].enabled = false;
            SourceCameras[i].targetTexture = renderTexture;
            SourceCameras[i].Render();
            SourceCameras[i].targetTexture = null;
        }

        BackgroundTextures[imageIndex].texture = renderTexture;
        Pool.Add(renderTexture);
        BackgroundTextures[imageIndex].gameObject.SetActive(true);
        //render workaround
        RenderCamera.enabled = true;
    }

    public void ApplyBlur(PostEffectSetting setting, int sourceIndex, int targetIndex)
    {
        int w = Screen.width;
        int h = Screen.height;

        // Pass 0 runs with the base offset. Each iteration then runs passes 1 and 2 with the
        // offset grown by one. For example, blurSize 3 and iterations 2 give (3,-3) for pass 0,
        // then (3,-3) and (4,-4) for the two rounds.
        blurMaterial.SetVector(SHADER_PARAMATER, new Vector4(setting.blurSize, -setting.blurSize, 0, 0));

        int width = w >> setting.downsample;
        int height = h >> setting.downsample;

        Texture sourceTexture = BackgroundTextures[sourceIndex].texture;

        RenderTexture renderTexture = new RenderTexture(width, height, PostEffectDepth);
        renderTexture.Create();
        renderTexture.filterMode = FilterMode.Bilinear;

        Graphics.Blit(sourceTexture, renderTexture, blurMaterial, 0);

        // Each intermediate texture is released as soon as the next one is written, so only the
        // final texture goes into Pool. With iterations 0, the pass 0 result is shown directly.
        for (int i = 0; i < setting.iterations; i++)
        {
            float iterationOffs = (i * 1.0f);
            Vector4 setVector = new Vector4(setting.blurSize + iterationOffs, (-setting.blurSize - iterationOffs), 0, 0);
            blurMaterial.SetVector(SHADER_PARAMATER, setVector);

            RenderTexture buffer1 = new RenderTexture(width, height, PostEffectDepth);
            buffer1.Create();
            buffer1.filterMode = FilterMode.Bilinear;
            Graphics.Blit(renderTexture, buffer1, blurMaterial, 1);
            renderTexture.Release();
            Destroy(renderTexture);
            renderTexture = buffer1;
            buffer1 = new RenderTexture(width, height, PostEffectDepth);
            buffer1.Create();
            buffer1.filterMode = FilterMode.Bilinear;
            Graphics.Blit(renderTexture, buffer1, blurMaterial, 2);
            renderTexture.Release();
            Destroy(renderTexture);
            renderTexture = buffer1;
        }

        //draw target
        BackgroundTextures[targetIndex].texture = renderTexture;
        Pool.Add(renderTexture);
        BackgroundTextures[targetIndex].gameObject.SetActive(true);
    }

    /// <summary>
    /// Stops a pending StartBlur so it cannot capture after clearing. It then re-enables all
    /// cameras, releases the pool and hides three background images, so BackgroundTextures needs at
    /// least three entries.
    /// </summary>
    public void ClearBlur()
    {
        if (FadeInCoroutine != null)
            StopCoroutine(FadeInCoroutine);
        //enable camera gameobject
        for (int i = 0, l = SourceCameras.Length; i < l; i++)
        {
            if (SourceCameras[i] != null)
            {
                SourceCameras[i].enabled = true;
            }
        }
        if (DisableCameras != null)
        {
            for (int i = 0, l = DisableCameras.Length; i < l; i++)
            {
                if (DisableCameras[i] == null)
                    continue;
                DisableCameras[i].enabled = true;
            }
        }
        FreeResources();
        BackgroundTextures[0].gameObject.SetActive(false);
        BackgroundTextures[1].gameObject.SetActive(false);
        BackgroundTextures[2].gameObject.SetActive(false);
        RenderCamera.enabled = false;
        CanvasGO.SetActive(false);
        LuminanceEffect.Recheck();
    }
}
