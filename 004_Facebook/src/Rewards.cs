/*
 * Empty shared asset type with no data of its own.
 */
using UnityEngine;

[System.Serializable]
public class Rewards : ScriptableObjectBase< Rewards >
{
}
