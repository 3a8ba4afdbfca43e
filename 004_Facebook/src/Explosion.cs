/*
 * Swaps an enemy's model for a ragdoll of rigidbody parts and pushes them out with an explosion
 * force. After DisappearDelay it shrinks the parts to nothing and despawns the enemy. Blood shows
 * only in blood mode and never for frozen enemies, which get an ice material and a breaking sound
 * instead.
 */
using UnityEngine;
using System;
using System.Linq;
using ActionManagment;

public class Explosion : BaseBehaviour
{
    public const float DisappearDelay = 5;
    public const float DisappearDuration = 1;
    public const float FrozenStart = 20;
    public const float FrozenEnd = -20;

    private ActionManagment.JobCancellationToken DisappearToken;

    public Rigidbody[] Parts;
    public Transform[] PartTransforms;
    public BaseEnemy Enemy;
    public GameObject MainObject;

    public GameObject BloodObject;
  
    public SkinnedMeshRenderer TextureRenderer;

    /// <summary>
    /// Progress f drives every part's scale from 1 toward 0. Indexing PartTransforms by
    /// Parts.Length relies on EditorSetup having built one transform per part.
    /// </summary>
    static Action<object, float> DisappearAction = (o, f) =>
    {
        Explosion script = (Explosion)o;
        script.currentScale.x = 1 - f;
        script.currentScale.y = 1 - f;
        script.currentScale.z = 1 - f;
        for (int i = 0, imax = script.Parts.Length; i < imax; i++)
            script.PartTransforms[i].localScale = script.currentScale;
    };
    Vector3 currentScale;
    static Action<object> DisappearEndAction = o => ((Explosion)o).Enemy.Despawn(false);

    #region Overridden methods

    public override void EditorSetup()
    {
        base.EditorSetup();
        // This must be rerun whenever Parts changes, so the two arrays stay the same length and
        // order.
        PartTransforms = Parts.ToList().Select(p => p.transform).ToArray();
    }

    #endregion

    public void StartExplosion(Vector3 point, float force, float radius = 30)
    {
        MainObject.SetActive(false);
        cachedGameObject.SetActive(true);

        BloodObject.SetActive(TinyData.Instance.BloodMode && Enemy.Status != BaseEnemy.StatusEffect.Frozen);

        if (Enemy.Status == BaseEnemy.StatusEffect.Frozen)
        {
            TextureRenderer.sharedMaterial = Enemies.Instance.FrozenExplosionMaterial;
            AudioManagerGenerated.Assets_Resources_BundleResources_Internal_Audio_frozen_ice_broken_wav.Play();
        }

        for (int i = 0, imax = Parts.Length; i < imax; i++)
            Parts[i].AddExplosionForce(force, point, radius);

        DisappearToken = ActionManager.CancelableAction(
            DisappearAction,
            DisappearEndAction, 
            this, DisappearDelay, true);
    }

    public void OnDisable()
    {
        // Cancels a pending shrink so a disabled explosion cannot despawn its enemy later.
        DisappearToken.Cancel();
    }
}
