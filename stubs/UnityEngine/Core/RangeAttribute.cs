// Stand-in for Unity's RangeAttribute: inspector only.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public sealed class RangeAttribute : PropertyAttribute
    {

        public RangeAttribute(float min, float max) { }
    }
}
