/*
 * Pool of corpse flies: OnCreateNew wraps each new GameObject in an entry, passing this holder and
 * its size.
 */
using System;
using PoolManagement;
using UnityEngine;

[Serializable]
public class CorpseFliesPoolHolder : SerializableGameObjectPoolTemplate<CorpseFliesPooledObject>
{
    protected override CorpseFliesPooledObject OnCreateNew(GameObject go)
    {
        return new CorpseFliesPooledObject(go, this, size);
    }
}
