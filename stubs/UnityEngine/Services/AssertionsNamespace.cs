// Stand-in for the UnityEngine.Assertions namespace, which the files only import: one internal marker so the namespace exists.
namespace UnityEngine.Assertions
{
    internal static class AssertionsNamespace
    {
    }
}
