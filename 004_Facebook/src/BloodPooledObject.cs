/*
 * Pool entry that pairs a blood GameObject with its Blood script and only forwards to the base.
 */
using System;
using PoolManagement;
using UnityEngine;

[Serializable]
public class BloodPooledObject : SerializablePooledGameObjectWithScript<Blood>
{
    public BloodPooledObject(GameObject o, ISortable sortInterface, int i) : base(o, sortInterface, i)
    {
    }
}
