using UnityEngine;

/// <summary>
/// Base of a horizontal row of T items; Awake calls OnAwake.
/// </summary>
public class HorizontalPrefabGroupBase<T> : MonoBehaviour where T : Component
{
    private void Awake()
    {
        OnAwake();
    }

    public virtual void OnAwake()
    {
    }
}
