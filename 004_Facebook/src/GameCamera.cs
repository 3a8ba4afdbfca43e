/*
 * Starts and stops the per-frame billboard and fog updates around a camera change; fog is touched
 * only when a FogManager instance exists. RequestStopChangeAction exposes the stop method as a
 * stored Action.
 */
using System;
using UnityEngine;

public class GameCamera : RalroRoSingleton<GameCamera> {

    public Camera Camera {
        get { return GetComponent<Camera>(); }
    }

    public static Action RequestStopChangeAction = RequestStopChange;


    public static void RequestStartChange () {
        BillboardManager.Instance.StartBillboard ();
        if ( FogManager.Instance != null) {
            FogManager.Instance.StartFog ();
        }
    }

    public static void RequestStopChange () {
        BillboardManager.Instance.StopBillboard ();
        if ( FogManager.Instance != null) {
            FogManager.Instance.StopFog ();
        }
    }
}
