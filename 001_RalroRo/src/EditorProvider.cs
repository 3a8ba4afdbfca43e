public static class EditorProvider
{
    public static bool Enabled
    {
        get { return enabled; }
    }

    /// <summary>
    /// A constant, so code that branches on Enabled is fixed at build time.
    /// </summary>
    const bool enabled = false;

    public static string Name
    {
        get
        {
            return System.Environment.UserName+"_editor12";
        }
    }
}
