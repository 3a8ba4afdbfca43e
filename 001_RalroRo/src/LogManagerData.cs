using System;
using UnityEngine;

/// <summary>
/// Saved log state, reached through a lazily loaded storage singleton.
/// </summary>
[Serializable]
public class LogManagerData
{
    [JsonIgnore(JsonIgnoreWhen.Serializing | JsonIgnoreWhen.Deserializing)]
    private static LogManagerData instance;
    
    [JsonIgnore(JsonIgnoreWhen.Serializing | JsonIgnoreWhen.Deserializing)]
    public static LogManagerData Instance
    {
        // Loaded from StorageManager on first access and cached for all later calls.
        get
        {
            if (instance == null)
            {
                instance = StorageManager.Data<LogManagerData>();
            }

            return instance;
        }
    }

    public static void Save()
    {
        StorageManager.Save<LogManagerData>(true);
    }

    public byte[] PreviousMessage;
}
