/*
 * A serializable wrapper that passes indexing and Count through to the List<T> it holds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This is the base class for enumList. Just a List for a enum.
/// </summary>
[Serializable]
public class BaseEnumList<T>
{
    [SerializeField]
    public List<T> List;
    
    /// <summary>
    /// The indexer is read-only and reads List directly, so an out-of-range index fails as List
    /// itself does.
    /// </summary>
    public T this[int i] => List[i];

    public int Count => List.Count;
}
