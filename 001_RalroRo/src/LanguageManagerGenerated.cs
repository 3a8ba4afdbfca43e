/// <summary>
/// Generated accessors of language keys: each returns LanguageManager.Get of its key.
/// </summary>
public static class LanguageManagerGenerated
{
    /// <summary>
    /// Get is called without arguments, so the text comes back unformatted, with any braces kept.
    /// Each read looks the key up again.
    /// </summary>
    public static string get_claim { get { return LanguageManager.Get("claim"); } }
    public static string get_reward_amount { get { return LanguageManager.Get("reward_amount"); } }
    public static string get_reward_claim { get { return LanguageManager.Get("reward_claim"); } }
    public static string get_reward_description { get { return LanguageManager.Get("reward_description"); } }
    public static string get_reward_header { get { return LanguageManager.Get("reward_header"); } }
    public static string get_reward_header_claim { get { return LanguageManager.Get("reward_header_claim"); } }
    /// <summary>
    /// A key missing from the language file comes back as itself, so get_watch would give "watch".
    /// </summary>
    public static string get_watch { get { return LanguageManager.Get("watch"); } }
}
