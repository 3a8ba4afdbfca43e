/*
 * Fog sprite whose alpha depends on its depth distance from the billboard camera. Each instance
 * gets a new sequential InstanceID on awake, which FogManager compares to avoid registering it
 * twice.
 */
using UnityEngine;

public class FogControl : BaseBehaviour
{
    static int InstanceIDCounter;

    internal int InstanceID;

    public bool IsOn;

    public float TargetZ;

    public SpriteRenderer FogRenderer;

    public override void RalroRoAwake()
    {
        base.RalroRoAwake();

        InstanceIDCounter++;
        InstanceID = InstanceIDCounter;
    }

    void Start()
    {
        if (BaseSingleton<FogManager>.Instance.TryAdd(this))
        {
            Camera camera = BaseSingleton<FogManager>.Instance.currentBillboardCamera;

            if (camera)
            {
                RecalculateFog(camera.transform.position);
            }
        }
    }

    public void RecalculateFog(Vector3 position)
    {
        // Alpha is this sprite's z distance divided by TargetZ's z distance, clamped to 0–1. For
        // example, 5 units against 10 gives 0.5.
        FogRenderer.color = FogRenderer.color.SetAlpha(Mathf.Clamp01(Mathf.Abs(cachedTransform.position.z - position.z) / Mathf.Abs(TargetZ - position.z)));
    }
}
