/*
 * Pooled blood splash that, once reset at a position, plays a gore sound and drifts sideways away
 * from the arrow spawner by 0.01 units each frame. The per-frame update is cancelled when the
 * object is disabled.
 */
using System;
using UnityEngine;

[CreatePool]
public class Blood : BaseBehaviour
{
    ActionManagment.JobCancellationToken updateToken;

    static Action<object> UpdateMe = (o) =>
    {
        var _this = (Blood)o;
        _this.localPosition += _this.direction;
        _this.cachedTransform.position = _this.localPosition;
    };

    Vector3 localPosition;
    /// <summary>
    /// Cached, y is here always zero
    /// </summary>
    Vector3 direction;
    public void Reset(Vector3 position)
    {
        localPosition = position;

        var _pos = ArrowSpawner.Instance.cachedTransform.position;

        _pos.y = position.y;
        // The spawner is moved to the splash's height so the drift stays horizontal; a splash at
        // (2,1,0) with the spawner at (0,5,0) moves (0.01,0,0) per frame.
        direction = (position - _pos).normalized * 0.01f;

        updateToken = ActionManagment.ActionManager.OnUpdate(UpdateMe, this);
        AudioManagerGenerated.Assets_SoundSFX_blood_gore01_wav.Play();
    }

    void OnDisable()
    {
        updateToken.Cancel();
    }
}
