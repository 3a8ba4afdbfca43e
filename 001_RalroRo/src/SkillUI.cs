/*
 * Gives a skill slot a short pop: IconPop starts a coroutine that scales the object's own
 * RectTransform from 1 up to 1.2 and back down to 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SkillUI : MonoBehaviour
{
    public Text Text;
    public Image Image;

    public void IconPop()
    {
        StartCoroutine(PopIcon());
    }

    private IEnumerator PopIcon()
    {
        float scale = 0;
        RectTransform Icon = transform as RectTransform;
        // The overshoot is 20 percent on every axis, z included.
        Vector3 targetSize = Vector3.one * 1.2f;
        while (scale < 1)
        {
            // Steps of 0.05 per frame give roughly 20 frames each way, so the pop's length in
            // seconds depends on the frame rate.
            scale += 0.05f;
            Icon.localScale = Vector3.Lerp(Vector3.one, targetSize , scale);
            yield return null;
        }

        scale = 1;
        while (scale > 0)
        {
            scale -= 0.05f;
            Icon.localScale = Vector3.Lerp(Vector3.one, targetSize, scale);
            yield return null;
        }
        // Lerp clamps its factor, so the last step lands at one anyway; this sets exactly one
        // after float drift.
        Icon.localScale = Vector3.one;
    }
}
