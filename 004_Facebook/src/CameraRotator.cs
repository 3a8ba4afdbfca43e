/*
 * Holds camera references and a rotation table; CurrentRotation picks the rotation at
 * GameControl's CurrentIndex, which must be a valid index into Rotations.
 */
using UnityEngine;

public class CameraRotator : RalroRoSingleton<CameraRotator> {
    public Camera MainCamera;
    public Camera SecondaryCamera;

    public Quaternion[] Rotations;

    public SafeFrame Safeframe;

    public static Quaternion CurrentRotation {
        get {
            return Instance.Rotations[GameControl.Instance.CurrentIndex];
        }
    }
}
