/*
 * Records the local movement of this object and all its descendants into a legacy clip.
 * StartRecord snapshots the hierarchy and starts sampling about 30 times a second. StopRecord
 * stops sampling and turns the samples into curves. StopRecord needs an earlier StartRecord,
 * because it stops that coroutine and reads the list before setting it to null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;


public class AnimationRecorder : MonoBehaviour
{
    public AnimationClip clip;

    List<RecordedTransform> rt;

    Coroutine recordCoroutine;

    public void StartRecord()
    {
        clip = new AnimationClip();
        clip.name = "recordedanim";
        clip.legacy = true;
        FillTransforms();
        recordCoroutine = StartCoroutine(RecordCoroutine());
    }

    void FillTransforms()
    {
        rt = new List<RecordedTransform>();
        AddTransforms(rt, string.Empty, transform);
    }

    void AddTransforms(List<RecordedTransform> list, string name, Transform trans)
    {
        rt.Add(new RecordedTransform(transform, trans, name));
        for (int i = 0; i < trans.childCount; i++)
        {
            var child = trans.GetChild(i);
            // Paths are relative to the root, whose path is empty, so a grandchild gets a path
            // like "Arm/Hand".
            string childName = name + (string.IsNullOrEmpty(name) ? child.name : "/" + child.name);
            AddTransforms(list, childName, child);
        }
    }

    IEnumerator RecordCoroutine()
    {
        float time = 0;
        float frameRate = 30;
        float lastTime = Time.time;
        for (; ; )
        {
            foreach (RecordedTransform t in rt)
            {
                t.Record(time);
            }
            yield return new WaitForSeconds(1 / frameRate);
            // Time advances by the measured Time.time gap rather than the nominal 1/30 s, so
            // sample times follow actual scaled game time.
            time += Time.time - lastTime;
            lastTime = Time.time;
        }
    }

    public AnimationClip StopRecord()
    {
        StopCoroutine(recordCoroutine);
        foreach (RecordedTransform t in rt)
        {
            // Only x and y position and z and w rotation are written for each transform.
            clip.SetCurve(t.name, typeof(Transform), "localPosition.x", t.posXCurve);
            clip.SetCurve(t.name, typeof(Transform), "localPosition.y", t.posYCurve);
            clip.SetCurve(t.name, typeof(Transform), "localRotation.z", t.rotZCurve);
            clip.SetCurve(t.name, typeof(Transform), "localRotation.w", t.rotWCurve);
        }
        rt = null;
        return clip;
    }
}
