using System;

/// <summary>
/// One language entry of RateLanguages.
/// </summary>
[Serializable]
public class Language
{
}
