using UnityEngine;

/// <summary>
/// Concrete non-generic type for pooling MonoBehaviours.
/// </summary>
public class MonoBehaviourPool : ComponentPool<MonoBehaviour>
{
}
