using UnityEngine;

/// <summary>
/// Concrete non-generic subclass so Unity can serialize the list.
/// </summary>
[System.Serializable]
public class GameObjectList : BaseEnumList<GameObject>
{
}
