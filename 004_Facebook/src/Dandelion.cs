/*
 * Pooled dandelion that grows from zero to a random size. Spawn casts 5 units down, then 5 units
 * up if that misses, against layer mask 2048, and places a dandelion at the hit point. Reset
 * zeroes the scale and schedules Bloom, which scales toward endScale by the float it is given.
 */
using System;
using UnityEngine;

[CreatePool]

public class Dandelion : BaseBehaviourPoolable
{
    protected ActionManagment.JobCancellationToken BloomToken;

    public float BloomDelay = 0.5f;

    public float MinSize, MaxSize;

    float currentScale, endScale;

    public static void Spawn(Vector3 position)
    {
        RaycastHit hit;

        bool raycast;

        if (!(raycast = Physics.Raycast(new Ray(position, Vector3.down), out hit, 5f, 2048)))
            raycast = Physics.Raycast(new Ray(position, Vector3.up), out hit, 5f, 2048);

        // If both rays miss, no dandelion is spawned.
        if (raycast)
            BaseSingleton<GlobalPool>.Instance.Dandelion.Spawn(hit.point);
    }

    static Action<object, float> BloomAction = (o, f) =>
    {
        ((Dandelion)o).Bloom(f);
    };

    public override void Reset()
    {
        cachedTransform.localScale = Vector3.zero;
        endScale = UnityEngine.Random.Range(MinSize, MaxSize);

        BloomToken = ActionManagment.ActionManager.CancelableAction(BloomAction, this, BloomDelay);
    }

    public void Bloom(float f)
    {
        // Mathf.Lerp clamps f to 0–1; with endScale 2 and f 0.25, the uniform scale is 0.5.
        currentScale = Mathf.Lerp(0f, endScale, f);
        cachedTransform.localScale = new Vector3(currentScale, currentScale, currentScale);
    }

    public void OnDisable()
    {
        BloomToken.Cancel();
    }
}
