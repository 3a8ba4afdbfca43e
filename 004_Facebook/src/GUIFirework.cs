/*
 * Plays firework particle bursts at random points in the upper part of the screen. PSPool and
 * RTPool are parallel lists: the particle system at an index and its RectTransform share that
 * index. Pop activates the firework camera and canvas if needed, then for each burst reuses an
 * idle system or clones Prefab, anchors it and plays it with a sound. The static PopRandom
 * overloads forward to Pop directly, or after a delay through ActionManager, whose token is
 * cancelled in OnDisable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ActionManagment;

using UnityEngine;
using UnityEngine.UI;

using RalroRo;
using RalroRo.Attributes;

[RalroRoSingleton(LoadFromPrefab = true,PrefabName = "GUI/FireWork")]
public class GUIFireWork : RalroRoSingleton<GUIFireWork> {
    JobCancellationToken PopToken;
    public ParticleSystem Prefab;
    static Action<object> PopAction = o => ((GUIFireWork)o).Pop();

    public Canvas worldCanvas;
    public GameObject worldCamera;

    /// <summary>
    /// Every addition appends to both lists, which keeps their indices aligned.
    /// </summary>
    public List<ParticleSystem> PSPool = new List<ParticleSystem>();
    public List<RectTransform> RTPool = new List<RectTransform>();

    #region Editor
    public override void EditorSetup() {
        base.EditorSetup();
        worldCanvas = GetComponentInChildren<Canvas>();
        worldCamera = GetComponentInChildren<Camera>().gameObject;

        // Collects child particle systems, including inactive ones, whose names contain
        // "firework", and then their RectTransforms in the same order.
        PSPool = gameObject.GetComponentsInChildren<ParticleSystem>(true).ToList().FindAll((p) => p.name.Contains("firework"));
        RTPool = PSPool.Select((p) => p.GetComponent<RectTransform>()).ToList();

    }
    #endregion

    /// <summary>
    /// Read once in Awake. Activate does not update it, so if the camera started inactive, every
    /// Pop calls Activate again.
    /// </summary>
    bool IsEnabled;
    void Awake() {
        IsEnabled = worldCamera.activeInHierarchy;
    }

    public void Pop(int count) {
        if (!IsEnabled) {
            Activate();
        }
        for(int i = 0, max = count; i < max; i++) {
            // x is kept between 0.1 and 0.9 and y between 0.7 and 0.95, keeping bursts away from
            // the sides and in the top part of the screen.
            Vector2 viewport = new Vector2(UnityEngine.Random.Range(0.1f,0.9f), UnityEngine.Random.Range(0.7f, 0.95f));
            // The first idle system is reused. If all are playing, a clone is added under Prefab's
            // parent; for example, with 3 busy systems the clone becomes index 3.
            int index = PSPool.FindIndex(f => !f.isPlaying);
            if (index == -1) {
                var cloned = Instantiate(Prefab);
                cloned.transform.SetParent(Prefab.transform.parent, false);
                PSPool.Add(cloned);
                RTPool.Add(cloned.GetComponent<RectTransform>());
                index = PSPool.Count - 1;
            }

            // Equal min and max anchors pin the burst to the viewport point, and the zero offset
            // places it exactly there.
            RTPool[index].anchoredPosition = Vector3.zero;
            RTPool[index].anchorMax = viewport;
            RTPool[index].anchorMin = viewport;

            PSPool[index].Play();
            AudioManagerGenerated.Assets_Resources_BundleResources_Internal_Audio_Fireworks_Explode_wav.Play();
        }
    }

    void Activate() {
        worldCamera.SetActive(true);
        worldCanvas.gameObject.SetActive(true);
    }

    public void Pop() {
        Pop(2); 
    }
    void PopWithDelay(int count, float delay) {
        // Only the last token is kept, so a new delayed pop replaces the one that OnDisable would
        // cancel.
        PopToken = ActionManager.CancelableAction(o => ((GUIFireWork)o).Pop(count), this, delay, true);
    }

    public static void PopRandom(int count) {
        Instance.Pop(count);
    }
    public static void PopRandom(int count, float delay) {
        Instance.PopWithDelay(count, delay);
    }

    void OnDisable() {
        PopToken.Cancel();
    }
}
