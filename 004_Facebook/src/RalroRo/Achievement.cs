/*
 * Describes an achievement whose progress is a counter keyed by ID4 and whose completion is
 * recorded by its string ID, with both collections kept on TinyData.Instance. Achievements sharing
 * an ID4 share one counter, each with its own threshold Value. CheckCompletition reads that
 * counter, so it records completion only after the count has reached Value.
 */
using RalroRo;
using System.Collections.Generic;
using UnityEngine;

public class AchievementBase
{
    public static Dictionary<int, int> AchievementTypeCount {get; private set;}
    public static HashSet<string> CompletedAchievements { get; private set; }
}

namespace RalroRo
{
    [System.Serializable]
    public class Achievement : AchievementBase
    {
        public bool Disabled;
        [ID4(BaseType = typeof(AchievementCategoryType))]
        public int ID4;
        public int Value;
        public LanguageKey Name;
        public LanguageKey Description;
        public Sprite Icon;
        public AchievementPlatformID PlatformID;
        public int Reward;
        [Range(0, 100)]
        public int Point = 1;

        [JsonIgnore(JsonIgnoreWhen.Serialization)]
        public LanguageKey InCompletedDescription
        {
            get
            {
                return new LanguageKey(Description.Key + "_incomplete");
            }
        }
        [JsonIgnore(JsonIgnoreWhen.Serialization)]
        public float Completition
        {
            get
            {
                // Progress fraction clamped to 0..1: a count of 3 against Value 10 gives 0.3, and
                // an ID4 with no entry gives 0.
                return AchievementTypeCount.ContainsKey(ID4) ? Mathf.Clamp01((float)CompletedCount / (float)Value) : 0;
            }
        }
        [JsonIgnore(JsonIgnoreWhen.Serialization)]
        public int CompletedCount { 
            get { 
                return AchievementTypeCount.ContainsKey(ID4) ? Mathf.Min(AchievementTypeCount[ID4], Value) : 0; 
            }
            set
            {
                if (AchievementTypeCount.ContainsKey(ID4))
                {
                    // Stored counts are kept whole so that achievements sharing this ID4 with a
                    // higher Value can still reach it; the getter caps what it reports.
                    AchievementTypeCount[ID4] = value;
                }
                else
                {
                    AchievementTypeCount.Add(ID4, value);
                }
            }
        }
        [JsonIgnore(JsonIgnoreWhen.Serialization)]
        public bool Completed
        {
            get
            {
                return CompletedAchievements.Contains(ID);
            }
        }

        public bool CheckCompletition()
        {
            // Returns true only on the call that first records the ID; later calls return false
            // even when the count is still high enough.
            if (!CompletedAchievements.Contains(ID))
            {
                if (AchievementTypeCount.ContainsKey(ID4) && AchievementTypeCount[ID4] >= Value)
                {
                    CompletedAchievements.Add(ID);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// These statics hide the AchievementBase members of the same name, so code in Achievement
        /// reads the TinyData collections.
        /// </summary>
        public static Dictionary<int, int> AchievementTypeCount
        {
            get
            {
                return TinyData.Instance.AchievementTypeCount;
            }
        }

        public static HashSet<string> CompletedAchievements
        {
            get
            {
                return TinyData.Instance.CompletedAchievements;
            }
        }
        
        public string ID;
    }
}
