using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of a horizontal row of T items; on Awake, OnAwake collects the T items under it.
/// </summary>
public class HorizontalPrefabGroupBase<T> : MonoBehaviour where T : Component
{
    public List<T> Items = new List<T>();

    private void Awake()
    {
        OnAwake();
    }

    public virtual void OnAwake()
    {
        Items.Clear();
        Items.AddRange(GetComponentsInChildren<T>(true));
    }
}
