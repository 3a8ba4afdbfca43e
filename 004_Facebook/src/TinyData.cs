/*
 * Keeps the player's saved progress as one protobuf-serialized object reached through the static
 * Instance. Instance loads it from StorageManager on first use, and Save drops the cached copy so
 * the next access loads it again. Static helpers read and change that single object: tutorials as
 * a bit set, ad and ID counters, play sessions, equipped arrow slots, currencies and XP. The
 * currency and XP setters also trigger daily-mission spending, sounds, UI repaints and level-up
 * flags. Win and Defeat record a level result and save. OnCreateNew fills a fresh save, and
 * OnReBuild upgrades a loaded save one version at a time up to VERSION_NUMBER.
 */
using System.Collections.Generic;
using RalroRo.Helpers;
using ProtoBuf;
using UnityEngine;

//DTO class for saving progress
[ProtoContract]
public class TinyData : ISyncableObject, IOnCreateNew, IOnReBuild
{
    [ProtoMember(1)]
    public string TimeStamp;
    [ProtoMember(2)]
    public int Version;

    public const int RELEASE_VERSION_NUMBER = 3;

    public const int FIRST_UPDATE_VERSION_NUMBER = 4;

    public const int SECOND_UPDATE_VERSION_NUMBER = 5;

    /// <summary>
    /// OnReBuild adds one to Version per loop pass until it equals VERSION_NUMBER, so a save at 3,
    /// 4 or 5 passes through the later steps without changes.
    /// </summary>
    public const int THIRD_UPDATE_VERSION_NUMBER = 6;
    // update this as new version being released, all of these version change number need to be sequential
    public const int VERSION_NUMBER = THIRD_UPDATE_VERSION_NUMBER;

    /// <summary>
    /// Size of each setting block of levels. For example, level index 30 is position 6 in setting
    /// 1.
    /// </summary>
    public const int LevelPerSetting = 24;

    [ProtoMember(3)]
    public float Music;
    [ProtoMember(4)]
    public float Sound;
    [ProtoMember(5)]
    public List<CompletedLevel> CompletedLevels = new List<CompletedLevel>();

    [ProtoMember(6)]
    public int CurrentGameVersion;
    [ProtoMember(7)]
    public int SelectedSetting; //level setting enumeration
    [ProtoMember(9)]
    public int SelectedLevel;

    [ProtoMember(10)]
    public List<int> TutorialSeen = new List<int>();
    /// <summary>
    /// Bit set of tutorial IDs, read and written through AddBit, RemoveBit and HasBit. The version
    /// 1 upgrade in OnReBuild folds the TutorialSeen list into it.
    /// </summary>
    [ProtoMember(110)]
    public int TutorialsSeen;
    
    [ProtoMember(11)]
    public int Gold;
    [ProtoMember(12)]
    public int Premium;
    [ProtoMember(13)]
    public int XP;
   
    [ProtoMember(15)]
    public bool BloodMode;
    [ProtoMember(16)]
    public bool Parallax;
    [ProtoMember(18)]
    public bool TargetFocus;
    [ProtoMember(19)]
    public float Sensitivity;
    [ProtoMember(20)]
    public bool Curve;

    [ProtoMember(30)]
    public DailyMission DailyMission;

    
    [ProtoMember(40)]
    public HashSet<string> CompletedAchievements = new HashSet<string>();

    [ProtoMember(41)]
    public Dictionary<int, int> AchievementTypeCount = new Dictionary<int, int>();

    [ProtoMember(42)]
    public string UserID;

    [ProtoMember(43)]
    public bool AdDisabled;

    [ProtoMember(44)]
    public int AdCounter;

    [ProtoMember(50)]
    public int LevelOrderNumber;

    [ProtoMember(51)]
    public int SessionID;

    [ProtoMember(52)]
    public List<Session> Sessions = new List<Session>();

    [ProtoMember(53)]
    public List<SpeedUpStat> SpeedUpStats = new List<SpeedUpStat>();

    /// <summary>
    /// Static and not serialized, so it is false at each process start until StartSession sets it.
    /// Because of this, the first LastSession read in a run appends a new session.
    /// </summary>
    private static bool FirstSessionNotStarted;
    
    [ProtoMember(61)]
    public bool GCAutoSignIn;
    
    [ProtoMember(62)]
    public bool InvertControl;
    
    [ProtoMember(70)]
    public int PurchaseID;

    [ProtoMember(106)]
    public int BalanceModifier;
    
    [ProtoMember(107)]
    public List<int> ChestPriorty = new List<int>();
    
    [ProtoMember(108)]
    public int OriginalVersion;
    
    [ProtoMember(109)]
    public List<int> CompensationsCollected = new List<int>();

    [ProtoMember(1000)]
    public int SmithLevel;
    
    [ProtoMember(1001)]
    public List<SpecialArrow> SmithJobs = new List<SpecialArrow>();

    [ProtoMember(2000)]
    public List<SpecialArrow> Arrows = new List<SpecialArrow>();

    /// <summary>
    /// Two equip slots that hold indexes into Arrows, with -1 meaning empty. A new save sets both
    /// slots to -1.
    /// </summary>
    [ProtoMember(2001)]
    public int[] SelectedArrows = new int[0];

    [ProtoMember(2002)]
    public Bow[] BowList = new Bow[0];

    /// <summary>
    /// Clearing the whole bit set marks every tutorial as unseen. Nothing is saved here.
    /// </summary>
    public static void ResetTutorials()
    {
        TinyData tinyData = Instance;
        tinyData.TutorialsSeen = 0;
    }

    public static void RemoveTutorial(int tutorialID)
    {
        TinyData tinyData = Instance;
        tinyData.TutorialsSeen = tinyData.TutorialsSeen.RemoveBit(tutorialID);
    }

    public static void MarkTutorialCompleted(int tutorialID)
    {
        TinyData tinyData = Instance;
        tinyData.TutorialsSeen = tinyData.TutorialsSeen.AddBit(tutorialID);
    }

    public static bool IsTutorialCompleted(int tutorialID)
    {
        TinyData tinyData = Instance;
        return tinyData.TutorialsSeen.HasBit(tutorialID);
    }

    /// <summary>
    /// Resets the games-since-ad count and saves it right away.
    /// </summary>
    internal static void ConsumeAdCount()
    {
        Instance.AdCounter = 0;
        Save();
    }

    /// <summary>
    /// Each read counts one game. If the count reaches MaximumGamesWithoutAd, it returns true
    /// without saving; otherwise it saves and returns false. For example, with a maximum of 3 and a
    /// count of 2, the count becomes 3 and the read returns true. ConsumeAdCount later resets the
    /// count.
    /// </summary>
    public static bool GetAdRandom
    {
        get
        {
            Instance.AdCounter++;
            if (Instance.AdCounter >= TinySettings.Instance.MaximumGamesWithoutAd)
            {
                return true;
            }
            Save();
            return false;
        }
    }

    /// <summary>
    /// Returns the current value, then increments it. The new counter value is not saved here.
    /// </summary>
    public static int GetLevelOrderNumber
    {
        get
        {
            TinyData tinyData = Instance;
            return tinyData.LevelOrderNumber++;
        }
    }

    private static int GetSessionID
    {
        get
        {
            TinyData tinyData = Instance;
            return tinyData.SessionID++;
        }
    }

    /// <summary>
    /// Starts a new session when the list is empty or when no session has been started in this
    /// process, then returns the last entry.
    /// </summary>
    public Session LastSession
    {
        get
        {
            if (Instance.Sessions.Count == 0 || !FirstSessionNotStarted)
            {
                StartSession();
            }
            return Sessions.LastOrDefault();
        }
    }

    /// <summary>
    /// An empty list gets a session before the ID is read. After that, LastSession may still start
    /// one for the current run.
    /// </summary>
    public static int GetCurrentSessionID
    {
        get
        {
            if (Instance.Sessions.Count == 0)
            {
                StartSession();
            }
            return Instance.LastSession.SessionID;
        }
    }

    /// <summary>
    /// Session IDs come from the post-incremented SessionID counter, so they run 0, 1, 2 and so on
    /// across runs of one save.
    /// </summary>
    internal static void StartSession()
    {
        FirstSessionNotStarted = true;
        Instance.Sessions.Add(new Session
        {
            StartTime = DateHelper.GetCurrentUTCTimeTicks,
            SessionID = GetSessionID
        });
    }

    /// <summary>
    /// Does nothing unless the save is already loaded, so the call never triggers a load. Reading
    /// LastSession can append a session first, and then that session is the one that gets the end
    /// time.
    /// </summary>
    internal static void StopSession()
    {
        if (s_Instance != null)
        {
            TinyData tinyData = Instance;
            if (tinyData.Sessions != null)
            {
                tinyData.LastSession.EndTime = DateHelper.GetCurrentUTCTimeTicks;
                Save();
            }
        }
    }

    public static int GetPurchaseID
    {
        get
        {
            TinyData tinyData = Instance;
            return tinyData.PurchaseID++;
        }
    }

    public bool IsCompensationCollected(int id)
    {
        return CompensationsCollected.Contains(id);
    }

    /// <summary>
    /// True only when both slots hold the same real arrow index.
    /// </summary>
    public static bool SameSpecialArrow
    {
        get { return Instance.SelectedArrows[0] != -1 && Instance.SelectedArrows[0] == Instance.SelectedArrows[1]; }
    }

    /// <summary>
    /// Empties any slot whose arrow has run out. When both slots share one arrow, slot 1 is checked
    /// against the per-bow quantity for that shared type, and slot 0 against the total quantity.
    /// </summary>
    public static void RemoveInvalidEquippedItems()
    {
        if (SameSpecialArrow)
        {
            if (Instance.Arrows[Instance.SelectedArrows[1]].CurrentQuantityByCurrentBowIfSameType <= 0)
            {
                Instance.SelectedArrows[1] = -1;
            }

            if (Instance.Arrows[Instance.SelectedArrows[0]].Quantity <= 0)
            {
                Instance.SelectedArrows[0] = -1;
            }
        }
        else
        {
            for (int i = 0; i < 2; i++)
            {
                if (Instance.SelectedArrows[i] == -1)
                {
                    continue;
                }
                if (Instance.Arrows[Instance.SelectedArrows[i]].Quantity <= 0)
                {
                    Instance.SelectedArrows[i] = -1;
                }
            }
        }
    }

    /// <summary>
    /// A claim raises the priority by 1 and a non-claim lowers it by 1, with 1 as the floor. For
    /// example, 10 becomes 11 on a claim, and 1 stays 1 on a non-claim.
    /// </summary>
    internal void NotifyChestCollect(int rewardIndex, bool isClaimed)
    {
        ChestPriorty[rewardIndex] = Mathf.Max(1, ChestPriorty[rewardIndex] + (isClaimed ? 1 : -1));
    }

    /// <summary>
    /// ORs the result over every mission, so a single complete but unclaimed mission is enough to
    /// make it true.
    /// </summary>
    public static bool HasClaimableDailMission
    {
        get
        {
            var hasClaimableDailMission = false;
            var currentMissions = Instance.GetMissionsSafe;
            for (int i = 0; i < currentMissions.Length; i++)
            {
                hasClaimableDailMission |= (currentMissions[i].IsComplete && !currentMissions[i].Claimed);
            }
            return hasClaimableDailMission;
        }
    }

    /// <summary>
    /// Calls DailyMissionManager.CheckValidity before returning the missions array.
    /// </summary>
    private Mission[] GetMissionsSafe
    {
        get
        {
            DailyMissionManager.CheckValidity();
            return DailyMission.Missions;
        }
    }

    public string SensitivityFormatted
    {
        // Scales the stored value by 40 for display. For example, the new-save default of 0.05
        // shows as "2".
        get { return (Sensitivity * 40).ToString("0.#"); }
    }

    public string MusicFormatted
    {
        get { return Music.ToString("0.#"); }
    }

    public string SoundFormatted
    {
        get { return Sound.ToString("0.#"); }
    }

    public int SelectedLevelBySetting
    {
        get
        {
            return Instance.SelectedLevel % LevelPerSetting;
        }
    }

    public LevelSettingTypeEnum SelectedSettingType
    {
        get
        {
            return (LevelSettingTypeEnum) SelectedSetting;
        }
    }

    /// <summary>
    /// Sets or gets the XP value. Setting the value also checks for a possible level up.
    /// </summary>
    public int XPEvent
    {
        get
        {
            return XP;
        }
        // Levels are computed from the old XP and the new XP before assignment, and XP is updated
        // before OnLevelUp runs, so CurrentLevel inside OnLevelUp is already the new level.
        // Lowering XP never triggers a level-up.
        set
        {    
            var currentLevel = LevelForXP(XP);
            var valueLevel = LevelForXP(value);

            XP = value;

            if (currentLevel < valueLevel)
                OnLevelUp();
        }    
    }

    /// <summary>
    /// Sets or gets the Gold value. Setting the value also checks for a possible consume.
    /// </summary>
    public int GoldEvent
    {
        get
        {
            return Gold;
        }
        // The UI repaint runs on every assignment. Only a decrease counts toward the spend-gold
        // mission, with the spent amount as a positive number, and plays the coin sound.
        set
        {
            var difference = value - Gold;
            Gold = value;
            OnGoldChanged(value);

            if (difference < 0)
            {
                DailyMissionManager.Consume(AchievementCategoryType.Spend_Gold, -difference);

                AudioManagerGenerated.Assets_Resources_BundleResources_Internal_Audio_purchase_coins_wav.Play();
            }
        }
    }

    /// <summary>
    /// Selects the newest level entry and its block. For example, 30 entries give setting 29 / 24 =
    /// 1 and level 29.
    /// </summary>
    internal static void SelectLastLevel()
    {
        Instance.SelectedSetting = (Instance.CompletedLevels.Count - 1) / 24;
        Instance.SelectedLevel = Instance.CompletedLevels.Count - 1;
    }

    /// <summary>
    /// Sets or gets the Premium value. Setting the value also checks for consume.
    /// </summary>
    public int PremiumEvent
    {
        get
        {
            return Premium;
        }
        // Works the same way as GoldEvent, but for gems.
        set
        {
            var difference = value - Premium;
            Premium = value;
            OnPremiumChanged(value);

            if (difference < 0)
            {
                DailyMissionManager.Consume(AchievementCategoryType.Spend_Gem, -difference);

                AudioManagerGenerated.Assets_Resources_BundleResources_Internal_Audio_purchase_gems_wav.Play();
            }
        }
    }

    /// <summary>
    /// Skips the repaint when the menu stats view has not been set up yet.
    /// </summary>
    void OnGoldChanged(int value)
    {
        if (MenuStatGUI.Initialized)
        {
            MenuStatGUI.Instance.RepaintGold(value);
        }
    }

    void OnPremiumChanged(int value)
    {
        if (MenuStatGUI.Initialized)
        {
            MenuStatGUI.Instance.RepaintPremium(value);
        }
    }

    #region ISyncableObject Implement

    /// <summary>
    /// A new save starts with one entry, so a count above 1 means the first level has been won.
    /// </summary>
    public static bool IsFirstTutorialCompleted
    {
        get { return Instance.CompletedLevels.Count > 1; }
    }

    public string GetTimeStamp()
    {
        return TimeStamp;
    }

    public void SetTimeStamp(string currentTime)
    {
        TimeStamp = currentTime;
    }

    public void SetCloudTimeStamp(string saveTimeStamp)
    {
    }
    #endregion
    
    public static bool PlaySpecialArrowTutorial = false;
    public static bool HasNewContent = false;
    public static bool DidLevelUpWithLastWin = false;
    public static int NewArrowIndex;

    public void ConfigureLogin()
    {
        Global.UserId = UserID;
        Debug.Log("Configuring UserID: " + Global.UserId);
    }

    /// <summary>
    /// Runs the upgrade steps for each version from the stored one up to VERSION_NUMBER. For
    /// example, a save at 1 runs step 1, then step 2, then no-op passes until it reaches 6.
    /// </summary>
    public void OnReBuild()
    {
        Debug.Log("Loading UserID: " + UserID);

        ConfigureLogin();

        while (Version < VERSION_NUMBER)
        {
            int prevVersion = Version;
            switch (Version)
            {
                case 0:
                   break;

                //Upgrade to Version 2
                case 1:
                   BalanceModifier = 100;
                   for (int i = 0; i < TutorialSeen.Count; i++)
                   {
                       TutorialsSeen = TutorialsSeen.AddBit(TutorialSeen[i]);
                   }
                   TutorialSeen.Clear();
                   break;

                //Upgrade to Version 3
                case 2:
                    ChestPriorty.Clear();
                    var rewards = ProtoLoader<TinySettings>.Instance.RewardItems;
                    for (int i = 0; i < rewards.Count; i++)
                    {
                        ChestPriorty.Add(10);
                    }
                    break;
            }

            Version += 1;
            Debug.Log("Successfully updated version: " + prevVersion + " -> " + Version);
        }
    }

    /// <summary>
    /// Builds a new save with a fresh GUID, one unlocked level entry and six arrow types. Because
    /// arrows are added in this order, Arrows[1] is armor-piercing, which OnLevelUp checks.
    /// </summary>
    public void OnCreateNew()
    {
        UserID = System.Guid.NewGuid().ToString();
        Debug.Log("Creating new UserID: " + UserID);
        ConfigureLogin();

        CompletedLevels.Add(new CompletedLevel());

        Arrows.Add(new SpecialArrow { Type = ArrowType.Normal, Quantity = Bows.Instance.BowInfos[0].NormalArrowQuantity, Seen = true });
        Arrows.Add(new SpecialArrow { Type = ArrowType.ArmorPiercing });
        Arrows.Add(new SpecialArrow { Type = ArrowType.Frozen });
        Arrows.Add(new SpecialArrow { Type = ArrowType.Electric });
        Arrows.Add(new SpecialArrow { Type = ArrowType.Explosive });
        Arrows.Add(new SpecialArrow { Type = ArrowType.Fire });

        // Fifteen bows are created, and indexes 0, 5 and 10 start bought, equipped and seen.
        BowList = new Bow[15];

        for (int i = 0; i < 15; i++)
        {
            BowList[i] = new Bow();
        }
        BowList[0].Bought = true;
        BowList[0].Equipped = true;
        BowList[0].Seen = true;

        BowList[5].Equipped = true;
        BowList[5].Bought = true;
        BowList[5].Seen = true;

        BowList[10].Equipped = true;
        BowList[10].Bought = true;
        BowList[10].Seen = true;

        Gold = TinySettings.Instance.StartGoldByPlatform;
        Premium = TinySettings.Instance.StartGemByPlatform;

        SelectedArrows = new[] { -1, -1 };

        Sound = 1;
        Music = 1;
        BloodMode = false;
        Parallax = true;
        Sensitivity = 0.05f;

        TargetFocus = true;

        DailyMission = new DailyMission
        {
            Missions = new[]
            {
                new Mission(),
                new Mission(),
                new Mission()
            }
        };

        // Setting Version to 0 means that OnReBuild, whenever it runs on this data, goes through
        // every upgrade step. OriginalVersion keeps the version the save was created with.
        Version = 0;
        OriginalVersion = VERSION_NUMBER;
    }

    /// <summary>
    /// Returns the total count of stars from all the completed levels.
    /// </summary>
    public int StarCount
    {
        get
        {
            int starCount = 0;
            for (int i = 0; i < CompletedLevels.Count; i++)
            {
                starCount += CompletedLevels[i].StarCount;
            }
            return starCount;
        }
    }

    /// <summary>
    /// Compares the number of level entries with the block start. For example, if the enum value is
    /// 1, more than 24 entries are needed.
    /// </summary>
    public static bool IsSettingUnlocked(LevelSettingTypeEnum type)
    {
        return Instance.CompletedLevels.Count > (int) type * LevelPerSetting;
    }

    public int LastLevel
    {
        get { return CompletedLevels.Count; }
    }

    public int LastLevelBySettings
    {
        get { return CompletedLevels.Count % LevelPerSetting; }
    }

    /// <summary>
    /// Setting index of the newest entry, capped at 2. For example, 72 entries give 3, which is
    /// clamped to 2.
    /// </summary>
    public int LastSeenSetting
    {
        get { return Mathf.Clamp(CompletedLevels.Count / LevelPerSetting, 0, 2); }
    }    

    public string LastSeenSettingName
    {
        get
        {
            switch (LastSeenSetting)
            {
                case 0: return LanguageManager.Get("name_man");
                case 1: return LanguageManager.Get("name_dwarf");
                case 2: return LanguageManager.Get("name_elf");

                default:
                    return LanguageManager.Get("name_man");
            }
        }
    }

    /// <summary>
    /// Returns the required XP for level N.
    /// </summary>
    public static int XPForLevel(int level)
    {
        return ExperienceSettings.Instance.RequiredXPForLevel[level];
    }

    /// <summary>
    /// Returns the total required XP for the level N.
    /// </summary>
    public static int TotalXPForLevel(int level)
    {
        return ExperienceSettings.Instance.TotalXPForLevel[level];
    }    

    /// <summary>
    /// Returns the first level whose total XP exceeds the given XP, or the last level when there is none.
    /// </summary>
    public static int LevelForXP(int xp)
    {
        var value = ExperienceSettings.Instance.TotalXPForLevel.Count - 1;

        for (int i = 0, l = ExperienceSettings.Instance.TotalXPForLevel.Count; i < l; ++i)
        {
            if (ExperienceSettings.Instance.TotalXPForLevel[i] > xp)
            {
                value = i;
                break;
            }
        }

        return value;
    }

    /// <summary>
    /// Returns the current level of the player.
    /// </summary>
    public static int CurrentLevel
    {
        get
        {
            return LevelForXP(Instance.XP);
        }
    }

    public static string CurrentLevelString
    {
        get
        {
            // Adds 1 so that the zero-based level is shown starting from 1.
            return (CurrentLevel + 1).ToStringFast();
        }
    }

    private static TinyData s_Instance;

    /// <summary>
    /// Loads the data lazily and applies the saved parallax choice to the camera each time it
    /// loads.
    /// </summary>
    public static TinyData Instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = StorageManager.Data<TinyData>();
                ParallaxCamera.DisableParallax = !s_Instance.Parallax;
            }
            return s_Instance;
        }
    }

    public static string NextSceneName
    {
        get
        { 
            return LevelSettings.GetSceneNameFromSetting(Instance.SelectedSetting);
        }
    }

    public static string SelectedArrow0
    {
        get { return Instance.SelectedArrows[0] >= 0 ? Instance.Arrows[Instance.SelectedArrows[0]].Info.ID : "none"; }
    }

    public static string SelectedArrow1
    {
        get { return Instance.SelectedArrows[1] >= 0 ? Instance.Arrows[Instance.SelectedArrows[1]].Info.ID : "none"; }
    }

    /// <summary>
    /// Clears the cached instance after saving, so the next Instance access loads from storage and
    /// applies parallax again. A cloud save also runs TinyCloud.ClassBackup.
    /// </summary>
    public static void Save(bool toCloud = false)
    {
        StorageManager.Save<TinyData>(toCloud);
        RecacheInstance();

        if (toCloud)
            TinyCloud.ClassBackup();
	}

    public static bool HasSave()
    {
        return StorageManager.HasLocalSave<TinyData>();
    }

    public static void RecacheInstance()
    {
        s_Instance = null;
    }

    /// <summary>
    /// Resets the static result flags first so that they describe only this result. A new level
    /// entry is added only when the newest level is won and fewer than 72 entries would exist.
    /// </summary>
    public static void Win(Level currentLevel, int starCount)
    {
        ResetStaticVariables();

        var completedLevel = Instance.CompletedLevels[Instance.SelectedLevel];

        if ((Instance.SelectedLevel == Instance.CompletedLevels.Count - 1) && Instance.SelectedLevel + 1 < 72)
        {
            Instance.CompletedLevels.Add(new CompletedLevel());       
        }

        // Chooses reward type 0 if the level had no stars before, and 2 otherwise.
        currentLevel.FinishReward.Award((LevelRewardType)(completedLevel.StarCount == 0 ? 0 : 2), LevelRewardSourceType.FirstCompletition);

        // For each star slot i, the type is 2 if not earned this run, 0 if earned for the first
        // time, and 1 if earned before. For example, with 1 old star and 3 new ones, the types are
        // 1, 0, 0.
        for (int i = 0; i < 3; i++)
        {
            currentLevel.StarRewards[i].Award((LevelRewardType)(i >= starCount ? 2 : completedLevel.StarCount <= i ? 0 : 1), LevelRewardSourceType.Star);
        }

        // Keeps the best star count, so a worse replay never lowers it.
        completedLevel.StarCount = System.Math.Max(completedLevel.StarCount, starCount);

        GameControl.CurrentStat.SetEndType(LevelStat.EndTypeEnum.Win);
        completedLevel.LevelStats.Add(GameControl.CurrentStat);

        for (int i = 0; i < GameControl.CurrentStat.RewardStats.Count; i++)
        {
            GameControl.CurrentStat.RewardStats[i].Consume();
        }

        DailyMissionManager.Consume(AchievementCategoryType.Complete_Level, 1);

        CheckStoryFinishedAchievements();

        Save();
    }
    
    /// <summary>
    /// Records the loss and consumes its reward stats. Levels, stars and missions stay unchanged.
    /// </summary>
    public static void Defeat(Level currentLevel)
    {
        ResetStaticVariables();

        var completedLevel = Instance.CompletedLevels[Instance.SelectedLevel];

        GameControl.CurrentStat.SetEndType(LevelStat.EndTypeEnum.GameOver);
        completedLevel.LevelStats.Add(GameControl.CurrentStat);

        for (int i = 0; i < GameControl.CurrentStat.RewardStats.Count; i++)
        {
            GameControl.CurrentStat.RewardStats[i].Consume();
        }

        Save();
    }

    /// <summary>
    /// Entries 23, 47 and 71 are the last level of each 24-level block. Each one is reported
    /// whenever it exists and has stars, including on later wins.
    /// </summary>
    private static void CheckStoryFinishedAchievements()
    {
        if (Instance.CompletedLevels.Count >= 24 && Instance.CompletedLevels[23].StarCount > 0)
        {
            DailyMissionManager.Consume(AchievementCategoryType.Finish_Level_Man, 1);
        }

        if (Instance.CompletedLevels.Count >= 48 && Instance.CompletedLevels[47].StarCount > 0)
        {
            DailyMissionManager.Consume(AchievementCategoryType.Finish_Level_Dwarf, 1);
        }

        if (Instance.CompletedLevels.Count >= 72 && Instance.CompletedLevels[71].StarCount > 0)
        {
            DailyMissionManager.Consume(AchievementCategoryType.Finish_Level_Elf, 1);
        }    
    }

    private static void ResetStaticVariables()
    {
        PlaySpecialArrowTutorial = false;
        HasNewContent = false;
        DidLevelUpWithLastWin = false;
        NewArrowIndex = -1;
    }

    /// <summary>
    /// Sets flags that are read after the win. Bows and arrows whose requirement equals the new
    /// level mark new content, and NewArrowIndex keeps the last matching arrow.
    /// </summary>
    private void OnLevelUp()
    {
        DidLevelUpWithLastWin = true;
        PlaySpecialArrowTutorial = !IsTutorialCompleted(5) && Arrows[1].IsEnabled;

        for (int i = 0; i < Bows.Instance.BowInfos.Count; i++)
        {
            var bowInfo = Bows.Instance.BowInfos[i];
            if ( bowInfo.LevelRequirement == CurrentLevel)
                HasNewContent = true;
        }

        for (int i = 0; i < ScriptableObjectBase<Arrows>.Instance.ArrowInfos.Count; i++)
        {
            var arrowInfo = ScriptableObjectBase<Arrows>.Instance.ArrowInfos[i];
            if (arrowInfo.LevelRequirement == CurrentLevel)
            {
                HasNewContent = true;
                NewArrowIndex = i;
            }
        }

        TinyAnalytics.TrackMilestone("LevelUp", CurrentLevelString);
    }
}
