using System;

namespace RalroRo.Attributes
{
    /// <summary>
    /// Marks a class whose Android code and manifest entries a build post-process adds only when
    /// the member MemberName of Type's static InstanceName is set (e.g. PlatformSettings.Instance.AdMob).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class PostProcessClassAttribute : Attribute
    {
        public string MemberName;
        public Type Type;
        public string InstanceName;
    }
}
