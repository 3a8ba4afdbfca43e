/*
 * A settings asset with one shared instance: Instance loads it from Resources by the type's name
 * on first use (an empty in-memory one when no asset exists); Preload does that load ahead of time.
 */
using UnityEngine;

// ReSharper disable once CheckNamespace
public class ScriptableObjectBase<T> : ScriptableObject where T : ScriptableObjectBase<T>
{
    public static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = ScriptableObjectHelper.CreateOrLoadInstance<T>();
            }
            return instance;
        }
    }

    public static void Preload()
    {
        T loaded = Instance;
    }
}
