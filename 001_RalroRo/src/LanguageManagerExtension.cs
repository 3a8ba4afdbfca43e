public static class LanguageManagerExtension
{
    /// <summary>
    /// Extension form of LanguageManager.Get, so a key string can be translated in place with
    /// optional format arguments.
    /// </summary>
    public static string LanguageManagerValue(this string str, params object[] keys)
    {
        return LanguageManager.Get(str, keys);
    }
}
