using System;
using System.Collections.Generic;
using ProtoBuf;

/// <summary>
/// A key of the language table; pattern marks a key with several texts, of which Value picks one.
/// </summary>
[Serializable][ProtoContract]
public class LanguageKey
{
    [ProtoMember(1)] public bool pattern;
    [ProtoMember(2)] public string Key;

    public LanguageKey()
    {
    }

    public LanguageKey(string key)
    {
        Key = key;
    }

    /// <summary>
    /// The localized text; a pattern key gives one of its texts at random.
    /// </summary>
    public string Value
    {
        get { return pattern ? LanguageManager.GetPattern(Key).Random() : LanguageManager.Get(Key); }
    }

    /// <summary>
    /// Value line by line, one element per TextWithImage line.
    /// </summary>
    public IEnumerable<object> elements
    {
        get
        {
            foreach (string line in Value.Split('\n'))
            {
                yield return line;
            }
        }
    }

    public static explicit operator string(LanguageKey key)
    {
        return key == null ? null : key.Value;
    }

    /// <summary>
    /// The text, so a key formatted into another text (string.Format) shows its text.
    /// </summary>
    public override string ToString()
    {
        return Value;
    }
}
