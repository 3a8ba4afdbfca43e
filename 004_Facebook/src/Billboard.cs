/*
 * Billboards register with BillboardManager in Start and are turned once toward the current
 * camera, with BillboardVector as up. Between StartBillboard and StopBillboard, the manager
 * re-aims every registered element on each update through a static delegate that receives the
 * manager as its state. TryAdd deduplicates by an id taken from a static counter in RalroRoAwake,
 * so a billboard already collected by EditorSetup is not added twice. The camera is Camera.main
 * until SetCamera is called.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using ActionManagment;

public class Billboard : BaseBehaviour {
    public static Vector3 BillboardVector = Vector3.up;
    static int InstanceIDCounter;
    internal int InstanceID;

    public override void RalroRoAwake () {
        base.RalroRoAwake();
        // The counter is incremented before it is assigned, so ids start at 1.
        InstanceIDCounter++;
        InstanceID = InstanceIDCounter;
    }

    void Start () {
        if ( BillboardManager.Instance.TryAdd ( this ) ) {
            var cam = BillboardManager.Instance.currentBillboardCamera;
            if ( cam ) {
                ForceLookat ( cam.transform.position );
            }
        }
    }

    public void ForceLookat ( Vector3 position ) {
        cachedTransform.LookAt ( position , BillboardVector );
    }
}

public class BillboardManager : BaseSingleton<BillboardManager> {

    public override void EditorSetup () {
        base.EditorSetup();
        BillboardElements = FindObjectsOfType<Billboard> ().ToList ();
    }

    static Action<object> ApplyBillboardAction = delegate ( object o ) {
        var instance = (BillboardManager)o;
        if ( instance.currentBillboardCamera != null && instance.HasElements ) {
            var pos = instance.currentBillboardCamera.transform.position;
            for ( var i = 0 ; i < instance.BillboardElements.Count ; i++ ) {
                instance.BillboardElements[ i ].ForceLookat ( pos );
            }
        }
    };

    private JobCancellationToken ApplyBillboardToken;

    bool HasElements {
        get {
            return BillboardElements != null && BillboardElements.Count > 0;
        }
    }

    public List<Billboard> BillboardElements;

    Billboard existsCache;
    public bool TryAdd ( Billboard element ) {
        // The candidate is stored in a field so the static DoesExists predicate can compare
        // against it through the manager passed as state, without a capturing closure.
        existsCache = element;
        if ( !BillboardElements.ExistsNonAlloc ( DoesExists , this ) ) {
            BillboardElements.Add ( element );
            return true;
        }
        return false;
    }

    public static Func<BillboardManager , Billboard , bool> DoesExists = ( BillboardManager o , Billboard b ) => {
        return b.InstanceID == o.existsCache.InstanceID;
    };

    bool IsCameraSet;
    Camera m_currentBillboardCamera;
    public Camera currentBillboardCamera {
        get {
            return !IsCameraSet ? Camera.main : m_currentBillboardCamera;
        }
    }
     
    public void Start () {
        if ( HasElements ) {
            ApplyBillboardAction ( this );
        }
    }

    public void StartBillboard () {
        // Cancelling first means repeated calls leave only one update job running.
        ApplyBillboardToken.Cancel ();
        ApplyBillboardToken = ActionManager.OnUpdate ( ApplyBillboardAction , this );
    }

    public void StopBillboard () {
        ApplyBillboardToken.Cancel ();
    }

    public void SetCamera ( Camera camera ) {
        IsCameraSet = true;
        m_currentBillboardCamera = camera;
    }

    void OnDisable () {
        ApplyBillboardToken.Cancel ();
    }
}
