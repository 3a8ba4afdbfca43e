/*
 * Spawns a blood splash at a position from a randomly chosen pool, only when blood mode is on in
 * saved settings. In the editor it precaches every pool under this transform.
 */
using System.Collections.Generic;
using UnityEngine;

public class BloodPool : BaseSingleton<BloodPool>
{
    public List<BloodPoolHolder> Pool = new List<BloodPoolHolder>();

    public static void Spawn(Vector3 position)
    {
        if (TinyData.Instance.BloodMode)
        {
            BloodPoolHolder pool = Instance.Pool.Random();
            BloodPooledObject spawnedBlood = pool.Spawn(position);

            spawnedBlood.Script.Reset(position);
        }
    }

    public override void EditorSetup()
    {
        base.EditorSetup();

        foreach (var item in Pool)
            item.Precache(transform);
    }
}
