/*
 * Supplies the pool's creation step, which wraps each arrow GameObject in an ArrowPooledObject
 * tied to this holder.
 */
using System;
using PoolManagement;
using RalroRo.DataStructures;
using UnityEngine;

[Serializable]
public class ArrowPoolHolder : SerializableGameObjectPoolTemplate<ArrowPooledObject>
{
    protected override ArrowPooledObject OnCreateNew(GameObject go)
    {
        return new ArrowPooledObject(go, this, size);
    }
}
