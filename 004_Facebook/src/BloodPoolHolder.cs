/*
 * Pool of blood effects: OnCreateNew wraps each new GameObject, passing this holder and its size.
 */
using System;
using PoolManagement;
using UnityEngine;

[Serializable]
public class BloodPoolHolder : SerializableGameObjectPoolTemplate<BloodPooledObject>
{
    protected override BloodPooledObject OnCreateNew(GameObject go)
    {
        return new BloodPooledObject(go, this, size);
    }
}
