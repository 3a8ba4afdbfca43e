/*
 * Pool entry that pairs a GameObject with its Dandelion script; the constructor only forwards to
 * the base.
 */
using System;
using PoolManagement;
using UnityEngine;

[Serializable]
public class DandelionPooledObject : SerializablePooledGameObjectWithScript<Dandelion>
{
    public DandelionPooledObject(GameObject o, ISortable sortInterface, int i) : base(o, sortInterface, i)
    {
    }
}
