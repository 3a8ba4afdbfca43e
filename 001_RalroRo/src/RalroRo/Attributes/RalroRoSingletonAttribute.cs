/*
 * Carries singleton settings for a class; each field defaults to false or null when the attribute
 * leaves it unset.
 */
using System;

namespace RalroRo.Attributes
{
    [AttributeUsage(AttributeTargets.Class)]
    public class RalroRoSingletonAttribute : Attribute
    {
        public bool DontCreateNew;
        public bool DontDestroyOnLoad;
        public bool LoadFromPrefab;
        public string PrefabName;
    }
}
