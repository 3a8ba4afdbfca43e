/*
 * Declares an empty marker attribute and an animation entry with kill-cam and override flags.
 */
using System;
using UnityEngine;
public class TutorialElementAttribute : PropertyAttribute {

}

[System.Serializable]
public class TinyAnimationEntry : AnimationEntry {
    public bool EnablesKillCam;
    public bool OverrideAllowed;
}
