/*
 * Holds tutorial entries in a ScriptableObject and looks them up by ID, caching each lookup.
 */
using RalroRo;
using System;
using System.Collections.Generic;

[Serializable]
public class TutorialEntry
{
    public int ID;
    public string Name;
    public TutorialTypeEnum Type;
    public List<Message> Messages;
}

[Serializable]
public class Tutorials : ScriptableObjectBase<Tutorials>
{
    public List<TutorialEntry> TutorialEntries;

    Dictionary<int, TutorialEntry> cache = new Dictionary<int, TutorialEntry>();

    public static TutorialEntry GetCachedInfo(int id)
    {
        TutorialEntry result = null;

        if (!Instance.cache.TryGetValue(id, out result))
        {
            result = Instance.TutorialEntries.Find(p => p.ID == id);
            // Misses are cached as null too, so an ID not found on its first request stays null.
            // Duplicate IDs resolve to the first matching entry in the list.
            Instance.cache.Add(id, result);
        }

        return result;
    }
}
