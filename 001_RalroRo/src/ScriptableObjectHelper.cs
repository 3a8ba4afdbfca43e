using UnityEngine;

public static class ScriptableObjectHelper
{
    /// <summary>
    /// With null or empty name the asset is looked up by the type's name.
    /// </summary>
    public static bool UnityObjectExists<T>(string name = null) where T : ScriptableObject
    {
        System.Type t = typeof(T);
        string resourcesPath = string.IsNullOrEmpty(name) ? t.Name : name;
        var rm = Resources.Load(resourcesPath) as T;
        return rm != null;
    }

    public static T CreateOrLoadInstance<T>(string name = null) where T : ScriptableObject
    {
        System.Type t = typeof(T);
        string resourcesPath = string.IsNullOrEmpty(name) ? t.Name : name;
        var rm = Resources.Load(resourcesPath) as T;
        // The new instance lives only in memory and is not saved as an asset, so each load after a
        // miss creates a fresh one.
        if (rm == null)
        {
            rm = (T)ScriptableObject.CreateInstance(t);
            if (rm != null)
                Debug.Log(string.Format("Creating Instance {0} ScriptableObject", resourcesPath));
        }
        return rm;
    }
}
