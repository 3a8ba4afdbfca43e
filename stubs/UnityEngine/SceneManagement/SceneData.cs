// Stand-in for Unity's native scene record behind the Scene handle.
namespace UnityEngine.SceneManagement
{
    internal sealed class SceneData
    {
        internal readonly int handle;
        internal readonly string name;
        internal readonly int buildIndex;
        internal bool isLoaded;

        internal SceneData(int handle, string name, int buildIndex)
        {
            this.handle = handle;
            this.name = name;
            this.buildIndex = buildIndex;
        }
    }
}
