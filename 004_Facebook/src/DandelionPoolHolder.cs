/*
 * Pool of dandelions: OnCreateNew wraps each new GameObject in an entry, passing this holder and
 * its size.
 */
using System;
using PoolManagement;
using UnityEngine;

[Serializable]
public class DandelionPoolHolder : SerializableGameObjectPoolTemplate<DandelionPooledObject>
{
    protected override DandelionPooledObject OnCreateNew(GameObject go)
    {
        return new DandelionPooledObject(go, this, size);
    }
}
