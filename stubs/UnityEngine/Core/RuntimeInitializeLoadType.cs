// Stand-in for Unity's RuntimeInitializeLoadType: when a [RuntimeInitializeOnLoadMethod] hook runs.
namespace UnityEngine
{
    public enum RuntimeInitializeLoadType
    {
        AfterSceneLoad = 0,
        BeforeSceneLoad = 1
    }
}
