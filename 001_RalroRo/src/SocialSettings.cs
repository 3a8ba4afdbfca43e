/*
 * Holds the per-store leaderboard ids as a settings asset. Instance loads the asset from Resources
 * by name on first access and otherwise creates an empty one in memory. GetLeaderboardId builds a
 * dictionary of the entries keyed by Name the first time it is called.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class SocialSettings : ScriptableObject
{
    public const string SocialSettingsAssetName = "SocialSettingsAsset";
    private const string SocialSettingsPath = "Resources";
    private const string SocialSettingsAssetExtension = ".asset";

    [SerializeField]
    public List<SocialEntry> LeaderBoards = new List<SocialEntry>();

    [Serializable]
    public class SocialEntry
    {
        public string Name;
        public string IPhoneID;
        public string GoogleID;
        public string AmazonID;
        public string FacebookObjectURL;

    }

    public void DirtyEditor()
    {
    }

    private static SocialSettings instance;
    public static SocialSettings Instance
    {
        get
        {
            if (instance == null)
            {
                // The as cast gives null if an asset of another type has that name, which also
                // falls through to a new instance.
                instance = Resources.Load(SocialSettingsAssetName) as SocialSettings;
                if (instance == null)
                {
                    // This instance lives only in memory and starts with an empty LeaderBoards
                    // list.
                    instance = CreateInstance<SocialSettings>();
                }
            }
            return instance;
        }
    }

    private Dictionary<string, SocialEntry> leaderboardDictionary;

    public string GetLeaderboardId(string leaderboardName)
    {
        if (leaderboardDictionary == null)
        {
            Debug.Log("Starting leaderboard dictionary initialization!");
            // Built once; entries added to LeaderBoards afterwards are not picked up.
            leaderboardDictionary = new Dictionary<string, SocialEntry>();

            for(int i= 0; i < LeaderBoards.Count; i++)
            {
                // Add throws on a repeated or null Name, so every entry needs a unique, non-null
                // name.
                leaderboardDictionary.Add(LeaderBoards[i].Name, LeaderBoards[i]);
            }
        }

        return null;
    }

}
