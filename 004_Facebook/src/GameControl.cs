/*
 * Runs one round of a level as a singleton. It builds arrow slots from saved data and spawns
 * enemies from the static SpawnInfos list in a coroutine that checks every 0.1 seconds. Each frame
 * it swings the camera and shooter toward the path of the enemy expected to arrive first, and it
 * ends the round in a win or a defeat. Enemies report back through AddEnemy, RemoveEnemy,
 * AddTowerEnemy and EnemiesFinished, and those lists drive spawning, auto turning, the star count
 * and the end conditions. The expected order is RalroRoAwake, then Start, then InitializeGame or
 * ReloadLevel, which resets state and either calls StartLevel or starts a tutorial instead.
 * Time.timeScale is written here during turns, pauses and restores, and chest rewards and arrow
 * refills run through delayed or animated ActionManager calls.
 */
using System.Collections;
using System.Collections.Generic;
using ActionManagment;
using SafeFrameManagment;
using RalroRo;
using RalroRo.Helpers;
using UnityEngine;
using PoolManagement;

public class GameControl : BaseSingleton<GameControl>
{
	#region Fields & Properties

	/// <summary>
	/// True from Start until EndCurrentGame clears it; CanRefillIngameArrow refuses refills while
	/// it is false.
	/// </summary>
	public static bool IsPlaying;

	/// <summary>
	/// Period of the spawn checks in seconds. TurnToPathEnumerator also passes it to SetTimeScale,
	/// so a turn runs at a tenth of normal speed.
	/// </summary>
	private const float SpawnCheckCycle = 0.1f;

	/// <summary>
	/// Tokens of the delayed end-of-round UI actions, kept so OnDisable can cancel any that have
	/// not fired yet.
	/// </summary>
	private JobCancellationToken HideGroupToken;
	private JobCancellationToken OnVictoryToken;
	private JobCancellationToken OnGameOverToken;

	internal bool DisableArrowDecrease;
	internal bool AlwaysShowHeadshots;
	internal bool IsShootingBlocked;

	internal SpecialAbilityEnum CurrentSpecialAbility;

	internal bool DisallowRefill;

	internal bool DisableKillCam;
	/// <summary>
	/// ReloadLevel resets this to 1 at every reload.
	/// </summary>
	internal float SpeedUpFactor;
	/// <summary>
	/// DoRestoreTime returns Time.timeScale to this value; ReloadLevel resets it to 1.
	/// </summary>
	internal float GlobalTimeScale;
	internal Arrow KillCamArrow;

	public enum SpecialAbilityEnum
	{
		None,
		Tar,
	}

    /// <summary>
    /// Waypoint arrays, one per path, loaded on the first read of PathList for the scene's path
    /// index and then kept for this instance.
    /// </summary>
    private Vector3[][] pathList;

    /// <summary>
    /// Seconds the camera and shooter take to swing between paths; TurnToPathEnumerator passes it
    /// to ActionManager.
    /// </summary>
    public float TurnDuration = .3f;

    public static Level CurrentLevel;

    public static LevelStat CurrentStat;

    internal List<BaseEnemy> CurrentEnemies = new List<BaseEnemy>();
    /// <summary>
    /// Enemies that reached the tower. The third one triggers Defeat, and 3 minus this count is the
    /// star rating.
    /// </summary>
    internal List<BaseEnemy> EnemiesOnTower = new List<BaseEnemy>();

    internal bool CanTurn;

    internal bool TowerAbilityInitialized;
    internal bool NonTowerAbilityInitialized;
    internal bool IsEndGameHandled;
    /// <summary>
    /// Path on which auto turning is locked; ReloadLevel sets it to -1, and TurnToPath refuses to
    /// leave CurrentIndex while it equals this value.
    /// </summary>
    internal int OverridePath;

    public Vector3[][] PathList
    {
        get
        {
            if (pathList == null)
            {
                pathList = Paths.GetPathList(SceneManager.Instance.PathIndexToUse);
            }

            return pathList;
        }
    }
    /// <summary>
    /// Looked up anew on every read, unlike PathList, which is cached.
    /// </summary>
    public static LevelPathways CurrentPathways { get { return Paths.Instance.LevelPathwayses[SceneManager.Instance.PathIndexToUse]; } }

    public Vector3[] CurrentPath { get { return PathList[Instance.CurrentIndex]; } }

    public static int slotSelected;

    /// <summary>
    /// Every assignment, even of an unchanged value, notifies both the arrow spawner and the
    /// in-game GUI. OnArrowFired can set it to -1 when no slot has arrows left.
    /// </summary>
    public static int SlotSelected
    {
        get { return slotSelected; }
        set
        {
            slotSelected = value;

            ArrowSpawner.Instance.OnSelectedSlotChanged(slotSelected);
            IngameGUI.Instance.OnSelectedSlotChanged(slotSelected);
        }
    }
    /// <summary>
    /// Spawn schedule, read in order by Spawning. Each Delay is compared with the time accumulated
    /// since spawning began, not with the time since the previous spawn. Spawning may rewrite an
    /// entry's PathID to a lower path.
    /// </summary>
    public static List<SpawnInfo> SpawnInfos = new List<SpawnInfo>();

    public bool IsTurning;

    public static bool IsGameOver;

    #region Decrease/Increase Arrow Quantities

    public static CompletedLevel CurrentCompletedLevel { get { return TinyData.Instance.CompletedLevels[TinyData.Instance.SelectedLevel]; } }
    /// <summary>
    /// Arrow slots of the current round. Slot 0 is always the basic arrow, and up to two specials
    /// follow, so indices here need not match SelectedArrows.
    /// </summary>
    public static List<GameArrow> GameArrows = new List<GameArrow>();
    /// <summary>
    /// Ignored once IsGameOver is set. Stars are 3 minus the enemies on the tower, so with one
    /// enemy there the level is saved with 2 stars. The group hides after 1 second and the victory
    /// screen appears after 2.
    /// </summary>
    public static void Win()
    {
        if (IsGameOver)
        {
            return;
        }
        EndCurrentGame(true);
        TinyData.Win(CurrentLevel, 3 - Instance.EnemiesOnTower.Count);
        Instance.HideGroupToken = ActionManager.CancelableAction(HideGroupAction, 1f);
        Instance.OnVictoryToken = ActionManager.CancelableAction(OnVictoryAction, 2f);
    }
    private static System.Action HideGroupAction = () =>
    {
        GameGUI.Instance.HideGroup();
    };
    private static System.Action OnVictoryAction = () =>
    {
        PostEffectManager.Instance.StartBlur();
        HPBarGUI.HideAll();
        VictoryGUI.Show();
    };

    /// <summary>
    /// Cancels the pending delayed actions and the turn, so none of them runs against a disabled
    /// controller.
    /// </summary>
    public void OnDisable()
    {
        HideGroupToken.Cancel();
        OnVictoryToken.Cancel();
        OnGameOverToken.Cancel();
        OnTurnToken.Cancel();
    }

    #endregion

    #region Enemy Count

    /// <summary>
    /// Valid only while SlotSelected is a real index; OnArrowFired sets it to -1 once every slot is
    /// empty.
    /// </summary>
    public static GameArrow SelectedArrow { get { return GameArrows[SlotSelected]; } }

    private int enemiesFinished;

    /// <summary>
    /// Any assignment counts one more finished enemy, whatever value is assigned. When the count
    /// equals the number of spawn entries and fewer than three enemies are on the tower, the round
    /// is won.
    /// </summary>
    public int EnemiesFinished
    {
        get { return enemiesFinished; }
        set
        {
            enemiesFinished++;

            if (enemiesFinished == SpawnInfos.Count && EnemiesOnTower.Count < 3)
            {
                Win();
            }
        }
    }

    #endregion

    /// <summary>
    /// Plays the tower destruction and blows up every enemy on the tower. Walking enemies past 0.95
    /// of their path explode too; the rest only go idle.
    /// </summary>
    public static void Explode(TowerDestroyTypeEnum destroyType)
    {
        SceneManager.Instance.TowerDestroy.Play(destroyType);
        Shooter.Instance.OnExplosion();
        for (int i = 0, length = Instance.EnemiesOnTower.Count; i < length; i++)
        {
            Instance.EnemiesOnTower[i].OnExplosion(true);
        }
        for (int i = 0; i < Instance.CurrentEnemies.Count; i++)
        {
            if (Instance.CurrentEnemies[i].TimeDelta > .95f)
            {
                Instance.CurrentEnemies[i].OnExplosion(true);
            }
            else
            {
                Instance.CurrentEnemies[i].Idle();
            }
        }
    }

    /// <summary>
    /// Stores the given killer name, then runs the defeat path with no enemy, so the name is not
    /// overwritten.
    /// </summary>
    public static void Defeat(string killerName)
    {
        CurrentStat.KillerName = killerName;
        Defeat();
    }
    /// <summary>
    /// EndCurrentGame only acts once per round, but the rest runs on every call. The killer name
    /// comes from the enemy when one is given, and the defeat is saved only if no ending was saved
    /// yet. The group hides after 1 second, the game over screen appears after 4, and shooting is
    /// disabled before IsGameOver is set.
    /// </summary>
    public static void Defeat(BaseEnemy enemy = null)
    {
        EndCurrentGame(false);
        if (enemy != null)
        {
            CurrentStat.KillerName = enemy.Properties.Name;
        }
        if (!CurrentStat.Saved)
        {
            TinyData.Defeat(CurrentLevel);
        }
        for (int i = 0, length = Instance.CurrentEnemies.Count; i < length; i++)
        {
            Instance.CurrentEnemies[i].Idle();
        }
        if (enemy)
        {
            enemy.OnDifferentEnding();
        }
        Instance.HideGroupToken = ActionManager.CancelableAction(HideGroupAction, 1f);
        Instance.OnGameOverToken = ActionManager.CancelableAction(OnGameOverAction, 4f);
        ArrowSpawner.Instance.DisableShoot(ArrowSpawnerDisableTypeEnum.Defeat);
        IsGameOver = true;
    }

    private static System.Action OnGameOverAction = () =>
    {
        PostEffectManager.Instance.StartBlur();
        HPBarGUI.HideAll();
        GameOverGUI.Show();
    };

    /// <summary>
    /// Guarded by IsEndGameHandled, which StartLevel clears, so evaluation and arrow charging
    /// happen once per round even when Win, Defeat and Restart all reach it.
    /// </summary>
    private static void EndCurrentGame(bool won = false)
    {
        if (Instance.IsEndGameHandled)
        {
            return;
        }
        PlayBalancer.Evaluate(won);
        GamePauseGUI.Instance.SetActive(false);
        IsPlaying = false;
        Instance.IsEndGameHandled = true;
        if (TinyData.IsFirstTutorialCompleted || won)
        {
            for (int i = 0, length = GameArrows.Count; i < length; i++)
            {
                // Each slot's UsedAmount is subtracted from the saved arrow with the same
                // InternalType. Arrows are charged only after the first tutorial or on a win.
                TinyData.Instance.Arrows.Find(p => p.InternalType == GameArrows[i].InternalType).Quantity -= GameArrows[i].UsedAmount;
            }
        }
    }

    /// <summary>
    /// Index of the path being faced. The setter updates the minimap, while ReloadLevel writes
    /// m_currentIndex directly, which skips that call.
    /// </summary>
    public int CurrentIndex
    {
        get { return m_currentIndex; }
        private set
        {
            m_currentIndex = value;
            MiniMapGUI.Instance.OnSelectedPathChanged(m_currentIndex);
        }
    }

    private int previousIndex;

    private int m_currentIndex;

    /// <summary>
    /// Bit mask of paths opened this round. Bit n is set the first time an enemy spawns on path n,
    /// and ReloadLevel opens the starting path.
    /// </summary>
    private int pathOpened;

    public static AudioSourceComp CurrentMusic;

    private float CurrentDelay;

    #endregion

    private const float turnThreshhold = .15f;

    private int SpawnedEnemyIndex;

    private IEnumerator SpawningEnumerator;

    #region Helpers

    public static int EnemyCount { get { return Instance.CurrentEnemies.Count; } }

    /// <summary>
    /// 3 with no enemies on the tower; the third tower enemy ends the round in AddTowerEnemy.
    /// </summary>
    public static int StarCount { get { return 3 - Instance.EnemiesOnTower.Count; } }

    #endregion

    public void AddEnemy(BaseEnemy be)
    {
        CurrentEnemies.Add(be);
    }

    /// <summary>
    /// When the field empties before the schedule is done, CurrentDelay jumps to the next entry's
    /// Delay. For example, at 3.2 with a next Delay of 8, it becomes 8, and after one more cycle
    /// adds elapsed time it passes 8, so the next enemy comes at once instead of waiting 4.8
    /// seconds.
    /// </summary>
    public void RemoveEnemy(BaseEnemy be)
    {
        CurrentEnemies.Remove(be);
        if (CurrentEnemies.Count == 0 && SpawnedEnemyIndex < SpawnInfos.Count)
        {
            CurrentDelay += SpawnInfos[SpawnedEnemyIndex].Delay - CurrentDelay;
        }
    }

    /// <summary>
    /// Removing from CurrentEnemies first lets the spawn skip above apply. Reaching three tower
    /// enemies, or an instant defeat, ends the round with this enemy as killer.
    /// </summary>
    public void AddTowerEnemy(BaseEnemy be, bool instantDefeat = false)
    {
        RemoveEnemy(be);
        EnemiesOnTower.Add(be);
        if (EnemiesOnTower.Count == 3 || instantDefeat)
        {
            Defeat(be);
        }
    }

    public void RemoveTowerEnemy(BaseEnemy be)
    {
        EnemiesOnTower.Remove(be);
    }

    /// <summary>
    /// Sets bit index in pathOpened and tells the minimap about that path.
    /// </summary>
    private void OpenPath(int index, bool isReset=  false)
    {
        pathOpened = pathOpened.AddBit(index);
        MiniMapGUI.Instance.OnPathOpened(index);
    }

    #region Start Functions

    /// <summary>
    /// Clears HP bar instances left from an earlier scene and takes a deep-cloned copy of the
    /// current level settings. The Intro2 pre-tutorial also needs Intro initialised here.
    /// </summary>
    public override void RalroRoAwake()
    {
        base.RalroRoAwake();
        HPBarGUI.Instances.Clear();
        CurrentLevel = LevelSettings.GetCurrentLevel.DeepClone();
        if (CurrentLevel.PreTutorial == (int)TutorialTypeEnum.Intro2)
        {
            Intro.Init();
        }
    }

    /// <summary>
    /// Shooting is disabled under the GameScene reason until StartLevel enables it with the same
    /// reason. Ambience depends on whether the setting is Dwarf, and the music loop is chosen per
    /// setting.
    /// </summary>
    private void Start()
    {
        IsPlaying = true;
        ArrowSpawner.Instance.DisableShoot(ArrowSpawnerDisableTypeEnum.GameScene);
        if (TinyData.Instance.SelectedSettingType == LevelSettingTypeEnum.Dwarf)
        {
            AudioManagerGenerated.Assets_Resources_BundleResources_Internal_Audio_Environment_Level2_wav.Play();
        }
        else
        {
            AudioManagerGenerated.Assets_Resources_BundleResources_Internal_Audio_Environment_Level13_wav.Play();
        }
        // Setting types other than these three leave CurrentMusic unchanged.
        switch (TinyData.Instance.SelectedSettingType)
        {
            case LevelSettingTypeEnum.Man:
                CurrentMusic = AudioManagerGenerated.Assets_Music_Human_Loop_wav.Play();
                break;
            case LevelSettingTypeEnum.Dwarf:
                CurrentMusic = AudioManagerGenerated.Assets_Music_Dwarf_Loop_wav.Play();
                break;
            case LevelSettingTypeEnum.Elf:
                CurrentMusic = AudioManagerGenerated.Assets_Music_Elf_Loop_wav.Play();
                break;
        }
        DayHintGUI.Show();
        ChanceToChest = 0;
	}

    public void StartMenuMusic(float fade)
	{
        switch (TinyData.Instance.SelectedSettingType)
        {
            case LevelSettingTypeEnum.Man:
                CurrentMusic = AudioManagerGenerated.Assets_Music_Human_Loop_wav.Play();
                break;
            case LevelSettingTypeEnum.Dwarf:
                CurrentMusic = AudioManagerGenerated.Assets_Music_Dwarf_Loop_wav.Play();
                break;
            case LevelSettingTypeEnum.Elf:
                CurrentMusic = AudioManagerGenerated.Assets_Music_Elf_Loop_wav.Play();
                break;
        }
	}

    /// <summary>
    /// Shows the game GUI, then runs the same reset as a restart.
    /// </summary>
    public void InitializeGame()
    {
        GameGUI.Show();
        ReloadLevel();
    }

    /// <summary>
    /// Slot 0 always holds saved arrow 0. Each of the two special choices is added only when it is
    /// not -1, so a round has one to three slots.
    /// </summary>
    public void MapArrows()
    {
        GameArrows.Clear();
        AddArrows(TinyData.Instance.Arrows[0], false, -1);

        for (int i = 0; i < 2; ++i)
        {
            if (TinyData.Instance.SelectedArrows[i] != -1)
            {
                AddArrows(TinyData.Instance.Arrows[TinyData.Instance.SelectedArrows[i]], true, i);
            }
        }
    }

    private static void AddArrows(SpecialArrow current, bool isSpecial, int index)
    {
        // When both special choices are the same arrow, the second one is skipped so it does not
        // take a second slot.
        if (TinyData.SameSpecialArrow && index == 1)
        {
            return;
        }
        int currentQuantity = current.CurrentQuantityByCurrentBow;
        GameArrows.Add(new GameArrow
        {
            InternalType = current.InternalType,
            Quantity = currentQuantity,
            CurrentQuantity = currentQuantity
        });
    }

    /// <summary>
    /// Spends one arrow from the selected slot. Then the selection moves to the first slot that
    /// still has arrows, which is slot 0 whenever slot 0 is not empty. If none has arrows, the
    /// selection becomes -1 and the GUI gets a press on slot 0.
    /// </summary>
    public void OnArrowFired()
    {
        int selectedIndex = SlotSelected;
        if (selectedIndex >= 0)
        {
            GameArrows[selectedIndex].CurrentQuantity--;
            IngameGUI.Instance.OnQuantityChanged(selectedIndex);

        }
        SlotSelected = GameArrows.FindIndex(p => p.CurrentQuantity > 0);
        if (SlotSelected == -1)
        {
            IngameGUI.Instance.OnSlotPressed(0);
        }
    }
    #endregion

	#region Restart Functions

	/// <summary>
	/// Closes the round, files the stat as a restart unless an ending already saved it, and reloads
	/// the level.
	/// </summary>
	public static void Restart()
	{
        EndCurrentGame();
        if (!CurrentStat.Saved)
        {
            CurrentStat.SetEndType(LevelStat.EndTypeEnum.Restart);
            CurrentCompletedLevel.LevelStats.Add(CurrentStat);
        }
        GameManager.ReloadLevel();
	}

    /// <summary>
    /// Same closing as Restart, but the stat is filed as Smith and the smith screen opens.
    /// </summary>
    public static void Smith()
    {
        EndCurrentGame();
        if (!CurrentStat.Saved)
        {
            CurrentStat.SetEndType(LevelStat.EndTypeEnum.Smith);
            CurrentCompletedLevel.LevelStats.Add(CurrentStat);
        }
        CommonButtonActions.OnSmithButton();
    }

    /// <summary>
    /// Same closing as Restart, but the stat is filed as Menu and the menu opens.
    /// </summary>
    public static void Menu()
    {
        EndCurrentGame();
        if (!CurrentStat.Saved)
        {
            CurrentStat.SetEndType(LevelStat.EndTypeEnum.Menu);
            CurrentCompletedLevel.LevelStats.Add(CurrentStat);
        }
        CommonButtonActions.OnMenuButton(true);
    }

	/// <summary>
	/// Regenerates the level pattern and a fresh stat, then resets the round's flags, time scales
	/// and opened paths.
	/// </summary>
	public void ReloadLevel()
	{
        Application.targetFrameRate = 60;
        CurrentLevel.Pattern.Generate(TinyData.Instance.SelectedLevel);
        CurrentStat = LevelStat.GetNew;
        CanTurn = true;
        IsGameOver = false;
        CurrentSpecialAbility = SpecialAbilityEnum.None;
        IsShootingBlocked = false;
        DisableKillCam = false;
        OverridePath = -1;

        SpeedUpFactor = 1f;
        GlobalTimeScale = 1f;

        pathOpened = 0;
        // Starts facing path 2; the rotation formula (index - 2) * 30 gives this path 0 degrees.
        m_currentIndex = 2;
        OpenPath(CurrentIndex, true);
        // PreTutorial 0 means none. An unfinished pre-tutorial runs first, then an unfinished
        // additional tutorial; StartLevel is called only when both are clear.
        if (CurrentLevel.PreTutorial == 0 || TinyData.IsTutorialCompleted(CurrentLevel.PreTutorial))
        {
            if (TutorialControl.AdditionalTutorial == 0 || TinyData.IsTutorialCompleted(TutorialControl.AdditionalTutorial))
            {
                StartLevel();
            }
            else
            {
                TutorialControl.Instance.StartTutorial(TutorialControl.AdditionalTutorial);
            }
        }
        else
        {
            TutorialControl.Instance.StartTutorial(CurrentLevel.PreTutorial);
        }
	}

    /// <summary>
    /// SpawnInfos must already be filled, since the enemy GUI is sized from its count. needRemap
    /// false keeps the current GameArrows, and donothing true skips remapping the in-game arrow
    /// GUI.
    /// </summary>
    public void StartLevel(bool needRemap = true, bool donothing = false)
    {
        GamePauseGUI.Show();
        ArrowSpawner.Instance.EnableShoot(ArrowSpawnerDisableTypeEnum.GameScene);
        IsEndGameHandled = false;
        
        EnemiesGUI.Init(SpawnInfos.Count);

        if (needRemap)
            MapArrows();
        if (!donothing)
            IngameGUI.MapArrows();

        IngameGUI.MapSpecialAbilities();

        MiniMapGUI.InitMinimap();

        // Set after MapArrows, so the setter's GUI notifications see the new slots.
        SlotSelected = 0;

        enemiesFinished = 0;

        // Kept so StopSpawning can stop this coroutine.
        StartCoroutine(SpawningEnumerator = Spawning());
    }

    /// <summary>
    /// One wait object reused every cycle. WaitForSeconds runs on scaled time, so spawning stalls
    /// while Time.timeScale is 0.
    /// </summary>
    private static YieldInstruction SpawnWaiter = new WaitForSeconds(SpawnCheckCycle);

	/// <summary>
	/// Each cycle tests whether the next scheduled entry may spawn now. If any rule asks for a
	/// delay, the same entry is tested again after the next 0.1 second wait. The coroutine ends
	/// once every entry has spawned.
	/// </summary>
	private IEnumerator Spawning()
	{
        LevelGeneratorPattern pattern = CurrentLevel.Pattern;
        // Paths 3 and 4 count as available only when the pattern gives them a nonzero share.
        bool lowerPathsOpened = pattern.PathDistribution[3] > 0 || pattern.PathDistribution[4] > 0;
        int validPaths = 0;
        if (pattern.PathDistribution[3] > 0) validPaths = validPaths.AddBit(3);
        if (pattern.PathDistribution[4] > 0) validPaths = validPaths.AddBit(4);

        float iterationDelay = 0f;
        SpawnedEnemyIndex = 0;
        bool needDelay = false;
        float previousTime = Time.time;
        CurrentDelay = 0f;

        // Entries are handled strictly in order; while one is delayed, all later ones wait with
        // it.
        while (SpawnedEnemyIndex < SpawnInfos.Count)
        {
            // Strictly greater, so even a Delay of 0 waits until the first measured elapsed time
            // has been added to CurrentDelay.
            if (CurrentDelay > SpawnInfos[SpawnedEnemyIndex].Delay)
            {
                int spawningEnemyID = SpawnInfos[SpawnedEnemyIndex].EnemyID;
                int spawningEnemyPath = SpawnInfos[SpawnedEnemyIndex].PathID;
                EnemyInfo spawningEnemyInfo = Enemies.Instance.EnemyInfos[spawningEnemyID];
                // A unique enemy is held back while any enemy on screen restricts unique spawns.
                bool hasUniqueRestriction = false;
                for (int i = 0; i < CurrentEnemies.Count; i++)
                {
                    EnemyInfo currentEnemyInfo = Enemies.Instance.EnemyInfos[CurrentEnemies[i].EnemyId];
                    hasUniqueRestriction |= currentEnemyInfo.RestrictUniqueSpawn;
                }
                if (hasUniqueRestriction && spawningEnemyInfo.Unique)
                {
                    needDelay = true;
                }
                if (!needDelay)
                {
                    for (int i = 0; i < CurrentEnemies.Count; i++)
                    {
                        EnemyInfo currentEnemyInfo = Enemies.Instance.EnemyInfos[CurrentEnemies[i].EnemyId];
                        needDelay |= currentEnemyInfo.RestrictSpawn;
                        // An enemy that restricts paths blocks spawns on paths 0 to 2. Such a
                        // spawn is moved to a random open lower path when one exists and the
                        // spawning enemy has no override path; otherwise it is delayed.
                        if (currentEnemyInfo.RestrictPaths && spawningEnemyPath < 3)
                        {
                            if (lowerPathsOpened && spawningEnemyInfo.OverridePath == -1)
                            {
                                // The rewrite is stored in the shared entry, so the new path stays
                                // even if the spawn is delayed later in this cycle.
                                SpawnInfos[SpawnedEnemyIndex].PathID = validPaths.RandomBit();
                            }
                            else
                            {
                                needDelay |= currentEnemyInfo.RestrictPaths;
                            }
                        }
                    }
                }
                // Caps the total number of enemies alive at the pattern's limit.
                if (CurrentEnemies.Count >= pattern.SimultaniousEnemiesOnScreen)
                {
                    needDelay = true;
                }
                if (!needDelay)
                {
                    // A positive MaxNumberOnScreen caps how many enemies of this type may be on
                    // screen at once; 0 or less means no cap.
                    if (spawningEnemyInfo.MaxNumberOnScreen > 0)
                    {
                        int sum = 0;
                        for (int i = 0, length = CurrentEnemies.Count; i < length; i++)
                        {
                            sum += CurrentEnemies[i].EnemyId == spawningEnemyID ? 1 : 0;
                        }
                        if (sum >= spawningEnemyInfo.MaxNumberOnScreen)
                        {
                            needDelay = true;
                        }
                    }
                    if (!needDelay)
                    {
                        // For each live enemy on another path that is slower than the newcomer,
                        // progress is predicted at 4 to 10 tenths of the newcomer's time on
                        // screen, with speed times 0.01 as progress per second. Example: newcomer
                        // speed 10 and time 10, other speed 5 at 0.5. At 7 seconds they reach 0.7
                        // and 0.85, a gap of 0.15 past 0.7, so the spawn waits.
                        for (int i = 0, count = CurrentEnemies.Count; i < count; i++)
                        {
                            if (CurrentEnemies[i].IsAlive && CurrentEnemies[i].PathIndex != spawningEnemyPath)
                            {
                                const int checkCount = 10;
                                const int startCount = checkCount - 6;
                                float testEnemySpeed = CurrentEnemies[i].MoveSpeed;
                                float currentEnemySpeed = spawningEnemyInfo.GetSpeed;
                                if (currentEnemySpeed > testEnemySpeed)
                                {
                                    float timeSpentOnScreen = spawningEnemyInfo.GetTimeSpentOnScreen();
                                    float slice = timeSpentOnScreen / checkCount;
                                    float testEnemyDelta = CurrentEnemies[i].TimeDelta;
                                    float prevDeltaTest = testEnemyDelta;
                                    float prevDeltaCurrent = 0f;
                                    for (int j = startCount; j <= checkCount; j++)
                                    {
                                        float sliceDuration = j * slice;
                                        float deltaTest = testEnemyDelta + sliceDuration * testEnemySpeed * 0.01f;
                                        // Once the other enemy is predicted past the path's end,
                                        // later samples are not checked.
                                        if (deltaTest > 1f)
                                        {
                                            break;
                                        }
                                        float deltaCurrent = sliceDuration * currentEnemySpeed * 0.01f;
                                        // Too close: the newcomer would be within 0.2 of the other
                                        // enemy after the other passes 0.7 of its path.
                                        if (deltaTest - deltaCurrent < 0.2f && deltaTest > .7f)
                                        {
                                            needDelay = true;
                                            break;
                                        }
                                        // Overtaking: the newcomer would go from behind to ahead
                                        // of the other enemy between two samples, with the other
                                        // past 0.7.
                                        if (prevDeltaTest > prevDeltaCurrent && deltaTest < deltaCurrent && deltaTest > .7f)
                                        {
                                            needDelay = true;
                                            break;
                                        }
                                        prevDeltaCurrent = deltaCurrent;
                                        prevDeltaTest = deltaTest;
                                    }
                                }
                            }
                        }
                    }
                }

                if (!needDelay)
                {
                    SpawnEnemy(SpawnInfos[SpawnedEnemyIndex]);
                    SpawnedEnemyIndex++;
                }
            }
            // Cleared each cycle, so a delayed entry is judged afresh on the next check.
            needDelay = false;
            iterationDelay += SpawnCheckCycle;
            float currentTime = Time.time;
            // Time.time is scaled, so slow motion during turns also slows the spawn schedule.
            CurrentDelay += currentTime - previousTime;
            previousTime = currentTime;
            yield return SpawnWaiter;
        }
	}

    private int chestCount;
    private ChestTypeEnum chestToShow;
    private int ChanceToChest;

    /// <summary>
    /// Every kill is recorded, but no chest can appear once all entries have spawned.
    /// </summary>
    public void OnEnemyKilled(int enemyId, Vector3 position)
    {
        CurrentStat.EnemiesKilled.Add(enemyId);
        if (SpawnedEnemyIndex >= SpawnInfos.Count)
        {
            return;
        }

        TinySettings settings = ProtoLoader<TinySettings>.Instance;
        // A chest is rolled only when none is showing, the required tutorial is done and this
        // round's chest cap is not reached.
        if (!chestActive && TinyData.IsTutorialCompleted(settings.TutorialNeededForChest) && chestCount < settings.GetChestCountPerGame)
        {
            if (!settings.IsChestChanceStacking)
            {
                ChanceToChest = 0;
            }
            chestToShow = ChestTypeEnum.None;

            bool canGetRewardChest = false;
            List<RewardItem> RewardItemes = ProtoLoader<TinySettings>.Instance.RewardItems;
            for (int i = 0; i < RewardItemes.Count; i++)
            {
                if (RewardItemes[i].CanUseInAction())
                {
                    canGetRewardChest = true;
                    break;
                }
            }

            // Without stacking, the chance restarts from the base each kill. With stacking, base
            // 10, a rewarded bonus of 5 and three chestless kills with the bonus each time give 45
            // percent.
            ChanceToChest += settings.ChestPercentage;
            if (canGetRewardChest && TinyAds.IsRewardVideoReadyToShow)
            {
                ChanceToChest += settings.RewardedChestPercentage;
            }
            if (RandomExtension.Percentage(ChanceToChest))
            {
                // With no ready video the chest is always normal. With a usable reward item and a
                // ready video it is always rewarded; with a ready video but no usable item, a coin
                // flip picks normal or rewarded.
                if ((RandomExtension.Boolean && !canGetRewardChest) || !TinyAds.IsRewardVideoReadyToShow)
                {
                    chestToShow = ChestTypeEnum.Normal;
                }
                else
                {
                    chestToShow = ChestTypeEnum.Rewarded;
                }
                chestCount++;
            }
            if (chestToShow != ChestTypeEnum.None)
            {
                chestActive = true;
                IngameGUI.Instance.SpawnChest(position);
            }
        }
    }
	#endregion

    #region Spawns Enemy And Turns To Path

    /// <summary>
    /// Opens the path on its first spawn, then takes the enemy from the pool at the path's first
    /// waypoint and resets it for that path and type.
    /// </summary>
    public void SpawnEnemy(SpawnInfo enemy)
    {
        if (!pathOpened.HasBit(enemy.PathID))
        {
            OpenPath(enemy.PathID);
        }
        // Faces (PathID - 2) * 30 degrees about the up axis; path 0 gives -60 and path 4 gives 60.
        BaseEnemy spawnedEnemy = ObjectPool.Instantiate<BaseEnemy>(Enemies.Instance.EnemyInfos[enemy.EnemyID].Object, PathList[enemy.PathID][0], Quaternion.AngleAxis((enemy.PathID - 2) * 30, Vector3.up));
        spawnedEnemy.Reset(enemy.PathID, enemy.EnemyID, true);
    }

    private IEnumerator TurnToPathEnumeratorCache;

    /// <summary>
    /// Ignored after game over, when the target is already faced, while a turn coroutine is still
    /// waiting, or while the current path is the override path.
    /// </summary>
    public void TurnToPath(int index)
    {
        if (IsGameOver || CurrentIndex == index || TurnToPathEnumeratorCache != null || CurrentIndex == OverridePath)
        {
            return;
        }
        StartCoroutine(TurnToPathEnumeratorCache = TurnToPathEnumerator(index));
    }

    private Quaternion turnFromRotation;
    private Quaternion turnToRotation;

    private JobCancellationToken OnTurnToken;

    /// <summary>
    /// Waits until CanTurn allows it. It then switches the index, slows time, enables the target
    /// path and hands the animation to ActionManager over TurnDuration.
    /// </summary>
    private IEnumerator TurnToPathEnumerator(int index)
    {
        while (!CanTurn)
        {
            yield return null;
        }
        previousIndex = CurrentIndex;
        CurrentIndex = index;
        // Passes the 0.1 spawn check period as the time scale; OnTurnEnd restores the global
        // scale.
        SetTimeScale(SpawnCheckCycle);
        IsTurning = true;
        GameCamera.RequestStartChange();
        turnFromRotation = Quaternion.Euler(0, (previousIndex - 2) * 30, 0);
        turnToRotation = Quaternion.Euler(0, (CurrentIndex - 2) * 30, 0);
        PathManager.Instance.Paths[index].SetEnabled(true);

        OnTurnToken = ActionManager.CancelableAction(OnTurnAction, OnTurnEndAction, this, TurnDuration, true);
        // Cleared as soon as the animation is scheduled, so TurnToPath accepts a new turn from
        // here on.
        TurnToPathEnumeratorCache = null;
    }

    private static System.Action<object, float> OnTurnAction = (object o, float f) =>
    {
        ((GameControl)o).OnTurn(f);
    };

    /// <summary>
    /// delta runs from 0 to 1. Camera position and rotation move between the stored per-path
    /// values, the shooter turns between the two path angles, and the new path fades in as the old
    /// one fades out.
    /// </summary>
    private void OnTurn(float delta)
    {
        CameraRotator current = CameraRotator.Instance;
        Vector3[] CameraPositions = SceneManager.Instance.CameraPositions;
        PathObject[] Paths = PathManager.Instance.Paths;
        current.cachedTransform.position = Vector3.Lerp(CameraPositions[previousIndex], CameraPositions[CurrentIndex], delta);
        current.cachedTransform.rotation = Quaternion.Lerp(current.Rotations[previousIndex], current.Rotations[CurrentIndex], delta);
        Shooter.Instance.cachedTransform.rotation = Quaternion.Lerp(turnFromRotation, turnToRotation, delta);
        float alpha = Mathf.Lerp(0f, 1f, delta);
        Paths[m_currentIndex].SetAlpha(alpha);
        Paths[previousIndex].SetAlpha(1 - alpha);
    }

    private static System.Action<object> OnTurnEndAction = (object o) =>
    {
        ((GameControl)o).OnTurnEnd();
    };

    /// <summary>
    /// Normal time comes back only when the game is not paused. The previous path is disabled after
    /// its fade finished.
    /// </summary>
    private void OnTurnEnd()
    {
        if (!GameManager.IsPaused)
        {
            DoRestoreTime();
        }
        GameCamera.RequestStopChange();
        IsTurning = false;
        PathManager.Instance.Paths[previousIndex].SetEnabled(false);
    }

    /// <summary>
    /// Runs every frame from Update. It finds the living enemy with the lowest threat value and
    /// turns toward its path, unless turning is blocked while an enemy is still on the current
    /// path.
    /// </summary>
    public void CalculateWorstPath()
    {
        if (CurrentEnemies.Count == 0)
        {
            return;
        }
        int index = 0;
        for (int i = 1, length = CurrentEnemies.Count; i < length; i++)
        {
            // The candidate is replaced when it is marked dead, or when enemy i is alive and
            // scores lower; if all are marked dead, nothing happens.
            if (CurrentEnemies[index].MarkAsDead || (!CurrentEnemies[i].MarkAsDead && CalculateEnemyThreat(CurrentEnemies[index]) > CalculateEnemyThreat(CurrentEnemies[i])))
            {
                index = i;
            }
        }
        if (CurrentEnemies[index].MarkAsDead)
        {
            return;
        }

        int newPath = CurrentEnemies[index].PathIndex;

        // When the spawner blocks turning, a turn still happens if no enemy remains on the current
        // path.
        if (CurrentIndex != newPath && (!ArrowSpawner.Instance.TurnBlocked ||
            (ArrowSpawner.Instance.TurnBlocked && !CurrentEnemies.Any(p => p.PathIndex == CurrentIndex))))
        {
            TurnToPath(CurrentEnemies[index].PathIndex);
        }
    }

    /// <summary>
    /// Remaining path fraction over speed, so lower means sooner at the tower. Progress 0.6 at
    /// speed 4 gives 0.1 and beats progress 0.8 at speed 1, which gives 0.2.
    /// </summary>
    private static float CalculateEnemyThreat(BaseEnemy enemy)
    {
        return (1f - enemy.TimeDelta) / enemy.MoveSpeed;
    }

    #endregion

    #region Time Management

    public static void TarAbility()
    {
        SceneManager.Instance.TowerAbility.Activate();
    }

    public static void OnTarStart()
    {
        Instance.CurrentSpecialAbility = SpecialAbilityEnum.Tar;
    }

    public static void OnTarEnd()
    {
        Instance.CurrentSpecialAbility = SpecialAbilityEnum.None;
    }

    public static void SpecialAbility()
    {
        SceneManager.Instance.NonTowerAbility.Activate();
    }

    /// <summary>
    /// A positive delay restores the global time scale through ActionManager after that many
    /// seconds; 0 or less restores at once.
    /// </summary>
    public static void RestoreTime(float delay = 0.2f)
    {
        if (delay > 0f)
        {
            ActionManager.InvokeAction(DoRestoreTime, delay, true);
        }
        else
        {
            DoRestoreTime();
        }
    }
    private static void DoRestoreTime()
    {
        SetTimeScale(Instance.GlobalTimeScale);
    }

    /// <summary>
    /// Same scheme as RestoreTime, but sets the time scale to 0 and runs at once by default.
    /// </summary>
    public static void PauseTime(float delay = 0f)
	{
        if (delay > 0f)
        {
            ActionManager.InvokeAction(DoPauseTime, delay, true);
        }
        else
        {
            DoPauseTime();
        }
	}
    private static void DoPauseTime()
    {
        SetTimeScale(0f);
    }

    internal static void ForceStopKillCam()
    {
        if (Instance.KillCamArrow != null)
        {
            Instance.KillCamArrow.ForceStopKillCam();
        }
    }

    /// <summary>
    /// Stops the spawn coroutine if one was started; it does not resume, and only StartLevel starts
    /// a new one.
    /// </summary>
    internal static void StopSpawning()
    {
        if (Instance.SpawningEnumerator != null)
        {
            Instance.StopCoroutine(Instance.SpawningEnumerator);
        }
    }

    /// <summary>
    /// Writes Unity's global time scale directly, so the most recent caller wins.
    /// </summary>
    public static void SetTimeScale(float scale)
    {
        Time.timeScale = scale;
    }

	#endregion

    /// <summary>
    /// Re-evaluates the worst path every frame, even while a turn is running.
    /// </summary>
    public void Update()
    {
        CalculateWorstPath();
    }

    private bool chestActive;

    #region Reward Popup Actions (Don't need to change public functions in this part)

    /// <summary>
    /// Changes the time scale modifier before showing the popup for the chosen chest type. Both
    /// outcomes end in OnChestFinished.
    /// </summary>
    public static void RewardPopup()
    {
        GameManager.ChangeTimeScaleModifier(1, 0f);
        Common.RewardPopup(Instance.chestToShow, Instance.OnChestOpened, Instance.OnChestMissed);
    }

    public void OnChestOpened()
    {
        OnChestFinished();
    }

    public void OnChestMissed()
    {
        OnChestFinished();
    }

    /// <summary>
    /// Allows the next chest, resets the stacked chance to 0 and eases the time modifier back over
    /// 0.2 seconds.
    /// </summary>
    public void OnChestFinished()
    {
        chestActive = false;
        IngameGUI.Instance.HideReward();
        ChanceToChest = 0;
        GameManager.LerpTimeModifier(1, 0f, 1f, .2f);
    }

    #endregion

    #region Only Refill Arrows In GAME Scene

    /// <summary>
    /// False outside play; otherwise true when at least one slot says a refill reward can be shown.
    /// </summary>
    public static bool CanRefillIngameArrow()
    {
        if (!IsPlaying)
        {
            return false;
        }

        bool meetAnyCondition = false;
        for (int i = 0; i < GameArrows.Count; i++)
        {
             meetAnyCondition |= GameArrows[i].CanShowRewardToRefill;
        }
        return meetAnyCondition;
    }

    public void ShowRewardAnimation()
    {
        Refill();
    }

    /// <summary>
    /// Moves each slot from its saved starting quantity toward the bow's maximum; percentage comes
    /// from ActionManager.
    /// </summary>
    private void OnRefill(float percentage)
    {
        for (int i = 0; i < GameArrows.Count; i++)
        {
            GameArrows[i].CurrentQuantity = MathfHelper.LerpUnClamped(rewardList[i], GameArrows[i].MaxQuantityByCurrentBow, percentage);
            IngameGUI.Instance.OnQuantityChanged(i);
        }
    }

    /// <summary>
    /// Returns the snapshot list to the pool and puts every slot back in normal mode.
    /// </summary>
    private void OnRefillEnd()
    {
        RewardGUI.Instance.OnRewardAnimationFinished();

        ListPool<int>.Release(rewardList);
        for (int i = 0; i < GameArrows.Count; i++)
        {
            IngameGUI.Instance.SwitchToNormalMode(i);
        }
    }

    public static System.Action<object, float> OnRefillAction = (object o, float f) =>
    {
        ((GameControl)o).OnRefill(f);
    };
    public static System.Action<object> OnRefillEndAction = (object o) =>
    {
        ((GameControl)o).OnRefillEnd();
    };

    private List<int> rewardList;

    private JobCancellationToken OnRefillToken;

    /// <summary>
    /// Snapshots the current quantities into a pooled list indexed like GameArrows, then animates
    /// the refill over 1 second. GameArrows must keep its slots until the animation ends.
    /// </summary>
    private void Refill()
    {
        rewardList = ListPool<int>.Get();

        for (int i = 0; i < GameArrows.Count; i++)
        {
            rewardList.Add(GameArrows[i].CurrentQuantity);
            IngameGUI.Instance.SwitchToRefillMode(i);
        }
        OnRefillToken = ActionManager.CancelableAction(OnRefillAction, OnRefillEndAction, this, 1f, true);
    }

    #endregion
}
