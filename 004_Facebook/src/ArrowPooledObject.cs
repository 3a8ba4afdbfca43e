/*
 * Pool entry that pairs an arrow GameObject with its Arrow script and adds nothing to the base.
 */
using System;
using PoolManagement;
using UnityEngine;

[Serializable]
public class ArrowPooledObject : SerializablePooledGameObjectWithScript<Arrow>
{
    public ArrowPooledObject(GameObject o, ISortable sortInterface, int i) : base(o, sortInterface, i)
    {
    }
}
