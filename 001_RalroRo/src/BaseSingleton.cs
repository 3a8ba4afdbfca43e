/*
 * A scene singleton: the instance of T registers itself when it awakes; before that Instance
 * looks for one in the loaded scenes. Nothing is created.
 */
using UnityEngine;

// ReSharper disable once CheckNamespace
public class BaseSingleton<T> : BaseBehaviour where T : BaseSingleton<T>
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
            }
            return instance;
        }
    }

    public static bool HasInstance
    {
        get { return Instance != null; }
    }

    private void Awake()
    {
        instance = (T)this;
        RalroRoAwake();
    }
}
