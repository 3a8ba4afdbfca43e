/*
 * Pools lightning-kill effect objects. The holder's creation step wraps each GameObject in a
 * LightningKillPooledObject, whose base class pairs it with a ParticleSystemPoolBehaviour script.
 */
using System;
using PoolManagement;
using RalroRo.DataStructures;
using UnityEngine;

[Serializable]
public class LightningKillPoolHolder : SerializableGameObjectPoolTemplate<LightningKillPooledObject>
{
    protected override LightningKillPooledObject OnCreateNew(GameObject go)
    {
        return new LightningKillPooledObject(go, this, size);
    }
}

[Serializable]
public class LightningKillPooledObject : SerializablePooledGameObjectWithScript<ParticleSystemPoolBehaviour>
{
    /// <summary>
    /// Passes all three arguments unchanged to the base constructor.
    /// </summary>
    public LightningKillPooledObject(GameObject o, ISortable sortInterface, int i) : base(o, sortInterface, i)
    {
    }

    

}
