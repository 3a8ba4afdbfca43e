/*
 * Holds the scene-wide pools for dandelions, corpse flies and lightning kills. EditorSetup
 * precaches each of them under this transform.
 */
using UnityEngine;

public class GlobalPool : BaseSingleton<GlobalPool>
{
    public DandelionPoolHolder Dandelion;

    public CorpseFliesPoolHolder CorpseFlies;

    public LightningKillPoolHolder LightningKill;

    public override void EditorSetup()
    {
        base.EditorSetup();
        Dandelion.Precache(transform);
        CorpseFlies.Precache(transform);
        LightningKill.Precache(transform);
    }
}
