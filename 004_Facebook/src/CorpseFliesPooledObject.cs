/*
 * Pool entry that pairs a GameObject with its CorpseFlies script; the constructor only forwards to
 * the base.
 */
using System;
using PoolManagement;
using UnityEngine;

[Serializable]
public class CorpseFliesPooledObject : SerializablePooledGameObjectWithScript<CorpseFlies>
{
    public CorpseFliesPooledObject(GameObject o, ISortable sortInterface, int i) : base(o, sortInterface, i)
    {
    }
}
