/*
 * The samples of one transform for AnimationRecorder: its local x/y position and its local z/w
 * rotation over time, under its path relative to the recorded root.
 */
using UnityEngine;

public class RecordedTransform
{
    public string name;
    public AnimationCurve posXCurve = new AnimationCurve();
    public AnimationCurve posYCurve = new AnimationCurve();
    public AnimationCurve rotZCurve = new AnimationCurve();
    public AnimationCurve rotWCurve = new AnimationCurve();

    private Transform transform;

    public RecordedTransform(Transform root, Transform t, string path)
    {
        transform = t;
        name = path;
    }

    public void Record(float time)
    {
        Vector3 position = transform.localPosition;
        Quaternion rotation = transform.localRotation;
        posXCurve.AddKey(time, position.x);
        posYCurve.AddKey(time, position.y);
        rotZCurve.AddKey(time, rotation.z);
        rotWCurve.AddKey(time, rotation.w);
    }
}
