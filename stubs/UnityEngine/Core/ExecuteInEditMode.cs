// Stand-in for Unity's ExecuteInEditMode: editor only (the game also puts it on a method).
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.All)]
    public sealed class ExecuteInEditMode : Attribute
    {

    }
}
