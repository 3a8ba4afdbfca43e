using System;

/// <summary>
/// Serializable pair of a display name and a URL string.
/// </summary>
[Serializable]
public class URLEntry
{
    public string Name;
    public string URL;
}
