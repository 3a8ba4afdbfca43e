/*
 * A behaviour that keeps one serialized reference to another behaviour (Target), filled by its
 * subclass's EditorSetup.
 */
using UnityEngine;

// ReSharper disable once CheckNamespace
public class SerializedMonoField : BaseBehaviour
{
    public MonoBehaviour Target;
}
