/*
 * The game's texts by key, read once from Resources/Languages/<language> (a text file of
 * "key=text" lines; "#" starts a comment line, "\n" in a text is a line break, and a key given on
 * several lines is a pattern whose texts are alternatives). A key with no text comes back as
 * itself.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class LanguageManager
{
    public const string CurrentLanguage = "English";

    private const string LanguageFolder = "Languages/";

    private static Dictionary<string, string[]> texts;

    private static Dictionary<string, SpriteQuadStyle> spriteQuadStyles = new Dictionary<string, SpriteQuadStyle>();

    private static Dictionary<string, string[]> Texts
    {
        get
        {
            if (texts == null)
            {
                texts = Load(CurrentLanguage);
            }
            return texts;
        }
    }

    public static string Get(string key, params object[] args)
    {
        string text = GetPattern(key)[0];
        return args == null || args.Length == 0 ? text : string.Format(text, args);
    }

    public static string GetFormat(string key, params object[] args)
    {
        return string.Format(GetPattern(key)[0], args);
    }

    /// <summary>
    /// Every text of the key, in file order; a plain key has one.
    /// </summary>
    public static string[] GetPattern(string key)
    {
        string[] pattern;
        if (key != null && Texts.TryGetValue(key, out pattern))
        {
            return pattern;
        }
        return new string[] { key };
    }

    public static Sprite GetSprite(string name)
    {
        return Resources.Load<Sprite>(name);
    }

    /// <summary>
    /// A style that is not set up has size scalar 1 and no offset.
    /// </summary>
    public static SpriteQuadStyle GetSpriteQuadStyle(string styleName)
    {
        SpriteQuadStyle style;
        if (!spriteQuadStyles.TryGetValue(styleName, out style))
        {
            style = new SpriteQuadStyle();
            style.StyleName = styleName;
            style.SizeScalar = 1f;
            spriteQuadStyles.Add(styleName, style);
        }
        return style;
    }

    private static Dictionary<string, string[]> Load(string language)
    {
        Dictionary<string, List<string>> lists = new Dictionary<string, List<string>>();
        TextAsset asset = Resources.Load<TextAsset>(LanguageFolder + language);
        if (asset == null)
        {
            Debug.LogWarning("Language file not found: " + LanguageFolder + language);
        }
        else
        {
            foreach (string rawLine in asset.text.Split('\n'))
            {
                string line = rawLine.TrimEnd('\r');
                int separator = line.IndexOf('=');
                if (line.Length == 0 || line[0] == '#' || separator <= 0)
                {
                    continue;
                }

                string key = line.Substring(0, separator);
                List<string> list;
                if (!lists.TryGetValue(key, out list))
                {
                    lists.Add(key, list = new List<string>());
                }
                list.Add(line.Substring(separator + 1).Replace("\\n", "\n"));
            }
        }

        Dictionary<string, string[]> result = new Dictionary<string, string[]>();
        foreach (KeyValuePair<string, List<string>> pair in lists)
        {
            result.Add(pair.Key, pair.Value.ToArray());
        }
        return result;
    }
}
