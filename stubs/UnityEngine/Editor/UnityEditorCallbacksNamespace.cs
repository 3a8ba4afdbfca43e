// Stand-in for the UnityEditor.Callbacks namespace, which the files only import: one internal marker so the namespace exists.
namespace UnityEditor.Callbacks
{
    internal static class UnityEditorCallbacksNamespace
    {
    }
}
