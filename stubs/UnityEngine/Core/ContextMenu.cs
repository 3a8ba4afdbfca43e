// Stand-in for Unity's ContextMenu: editor only.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class ContextMenu : Attribute
    {

        public ContextMenu(string itemName) { }
    }
}
