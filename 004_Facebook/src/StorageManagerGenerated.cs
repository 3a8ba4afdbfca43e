public static class StorageManagerGenerated
{
    /// <summary>
    /// Order matters to callers that search the list: V2 first, then JSON, then V3.
    /// </summary>
    public static ISerializer[] Serializers = new ISerializer[] {
        BasicSingleton<ProtobufSerializerV2>.Instance,
        BasicSingleton<JsonSerializer>.Instance,
        BasicSingleton<ProtobufSerializerV3>.Instance
    };

    /// <summary>
    /// Runs before the first scene loads, so StorageManager has its serializers before any loader
    /// needs them.
    /// </summary>
    [UnityEngine.RuntimeInitializeOnLoadMethod(UnityEngine.RuntimeInitializeLoadType.BeforeSceneLoad)]
    public static void Initialize()
    {
        StorageManager.Serializers = Serializers;
    }
}
