/*
 * Keeps the list of fog sprites and sets their alpha from the camera position. Start applies the
 * fog once, StartFog schedules it on every update through ActionManager, and StopFog or disabling
 * the manager cancels that job. The camera is Camera.main until SetCamera pins a specific one.
 */
using UnityEngine;
using System.Collections.Generic;
using ActionManagment;

public class FogManager : BaseSingleton<FogManager>
{
    JobCancellationToken ApplyFogToken;

    public List<FogControl> FogElements;

    /// <summary>
    /// Receives the manager as its argument, so one static delegate can serve any instance.
    /// </summary>
    static System.Action<object> ApplyFogAction = (object o) =>
    {
        FogManager fogManager = (FogManager)o;

        if (fogManager.currentBillboardCamera != null && fogManager.HasElements)
        {
            Vector3 position = fogManager.currentBillboardCamera.transform.position;

            for(int i = 0, n = fogManager.FogElements.Count; i < n; i++)
            {
                fogManager.FogElements[i].RecalculateFog(position);
            }
        }
    };

    /// <summary>
    /// Compares against existsCache, which TryAdd sets just before the search, because the
    /// predicate receives only the manager and the candidate.
    /// </summary>
    public static System.Func<FogManager, FogControl, bool> DoesExists = (FogManager o, FogControl b) => b.InstanceID == o.existsCache.InstanceID; 

    public override void EditorSetup()
    {
        base.EditorSetup();
        FogElements = FindObjectsOfType<FogControl>().ToList();
    }

    bool HasElements
    {
        get
        {
            return FogElements != null && FogElements.Count > 0;
        }
    }

    FogControl existsCache;

    public bool TryAdd(FogControl element)
    {
        existsCache = element;

        if (!FogElements.ExistsNonAlloc(DoesExists, this))
        {
            FogElements.Add(element);
            return true;
        }

        return false;
    }

    bool IsCameraSet;

    Camera m_currentBillboardCamera;
    public Camera currentBillboardCamera
    {
        get
        {
            return !IsCameraSet ? Camera.main : m_currentBillboardCamera;
        }
    }

    public void Start()
    {
        if (HasElements)
        {
            ApplyFogAction(this);
        }
    }

    public void StartFog()
    {
        // Cancels any earlier job first, so repeated StartFog calls leave only one update running.
        ApplyFogToken.Cancel();
        ApplyFogToken = ActionManager.OnUpdate(ApplyFogAction, this);
    }

    public void StopFog()
    {
        ApplyFogToken.Cancel();
    }

    public void SetCamera(Camera camera)
    {
        IsCameraSet = true;
        m_currentBillboardCamera = camera;
    }

    void OnDisable()
    {
        ApplyFogToken.Cancel();
    }
}
