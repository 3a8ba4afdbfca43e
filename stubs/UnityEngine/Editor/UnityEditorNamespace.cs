// Stand-in for the UnityEditor namespace, which the files only import: one internal marker so the namespace exists.
namespace UnityEditor
{
    internal static class UnityEditorNamespace
    {
    }
}
