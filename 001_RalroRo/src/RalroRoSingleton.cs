/*
 * The one globally reachable instance of T. Instance finds it in the loaded scenes or, when none
 * is there, makes it as the class's [RalroRoSingleton] attribute says: from a prefab in
 * Resources (PrefabName, else the class name), on a new game object when no prefab loads, or not
 * at all with DontCreateNew. An instance that awakes in a scene while none is registered becomes
 * the singleton. OnSingletonInitComplete runs once, when an instance becomes the singleton.
 */
using RalroRo.Attributes;
using UnityEngine;

// ReSharper disable once CheckNamespace
public class RalroRoSingleton<T> : RalroRoSingletonBehaviour where T : RalroRoSingleton<T>
{
    private static T instance;

    private bool m_singletonInitComplete;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                T found = FindObjectOfType<T>();
                if (found == null)
                {
                    found = Create();
                }
                if (found != null)
                {
                    found.RegisterAsSingleton();
                }
            }
            return instance;
        }
    }

    /// <summary>
    /// True when the instance exists; unlike Instance it never creates one.
    /// </summary>
    public static bool Initialized
    {
        get { return instance != null; }
    }

    public static void Init()
    {
        T current = Instance;
    }

    private static RalroRoSingletonAttribute Settings
    {
        get { return (RalroRoSingletonAttribute)System.Attribute.GetCustomAttribute(typeof(T), typeof(RalroRoSingletonAttribute)); }
    }

    private static T Create()
    {
        RalroRoSingletonAttribute settings = Settings;
        if (settings != null && settings.DontCreateNew)
        {
            return null;
        }

        if (settings != null && settings.LoadFromPrefab)
        {
            var prefab = Resources.Load(settings.PrefabName ?? typeof(T).Name) as GameObject;
            if (prefab != null)
            {
                var clone = Instantiate(prefab);
                T component = clone.GetComponent<T>();
                return component != null ? component : clone.AddComponent<T>();
            }
        }

        return new GameObject(typeof(T).Name).AddComponent<T>();
    }

    private void RegisterAsSingleton()
    {
        if (instance != null && !ReferenceEquals(instance, this))
        {
            return;
        }

        instance = (T)this;
        if (m_singletonInitComplete)
        {
            return;
        }
        m_singletonInitComplete = true;

        RalroRoSingletonAttribute settings = Settings;
        if (settings != null && settings.DontDestroyOnLoad)
        {
            DontDestroyOnLoad(cachedGameObject);
        }

        OnSingletonInitComplete();
    }

    private void Awake()
    {
        RalroRoAwake();
        RegisterAsSingleton();
    }

    public virtual void Start()
    {
    }

    public virtual void OnApplicationPause(bool pauseStatus)
    {
    }

    public virtual void OnDestroy()
    {
        if (ReferenceEquals(instance, this))
        {
            instance = null;
        }
    }

    public void SetActive(bool value)
    {
        cachedGameObject.SetActive(value);
    }
}
