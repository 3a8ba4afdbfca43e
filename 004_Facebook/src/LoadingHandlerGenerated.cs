/// <summary>
/// Generated list of the singletons LoadingHandler brings up to date on every scene change, in
/// order: the game settings (updated from the server), then the cloud save sync. LoadingHandler
/// looks this class up by name when Initialize has not handed it the list.
/// </summary>
public static class LoadingHandlerGenerated
{
    public static IPreloadSingleton[] IPreloadSingletons = new IPreloadSingleton[] {
        ProtoLoader<TinySettings>.Instance,
        TinyCloud.Instance
    };

    [UnityEngine.RuntimeInitializeOnLoadMethod(UnityEngine.RuntimeInitializeLoadType.BeforeSceneLoad)]
    public static void Initialize()
    {
        LoadingHandler.IPreloadSingletons = IPreloadSingletons;
    }
}
