/*
 * Checks framework behaviour on a booted game: singletons across a scene load, daily missions
 * counted through parent categories, settings read from a persistent file before the bundled
 * resource, pool force-despawn, and looping index arithmetic. LoadMainMenu starts a level load and
 * runs frames until that load has ended.
 */
using System.IO;
using System.Linq;
using PoolManagement;
using UnityEngine;
using Xunit;

public class FrameworkTests
{
    private static void LoadMainMenu()
    {
        GameManager.LoadLevel("Main_menu");
        GameHost.Loaded();
    }

    [Fact]
    public void SingletonIsOneInstanceAndOnlyDontDestroyOnLoadOnesSurviveASceneLoad()
    {
        GameHost.Boot();
        GameHost.Frames(3);
        var tutorials = TutorialManager.Instance;
        var overlay = OverlayCanvas.Instance;
        // A second TutorialManager created while one exists must leave Instance unchanged.
        var second = new GameObject("Second").AddComponent<TutorialManager>();
        Assert.Same(tutorials, TutorialManager.Instance);
        Object.Destroy(second.gameObject);

        LoadMainMenu();

        // Unity's overloaded == tests for destruction: the manager survived the load, while the
        // overlay checked below was destroyed with the scene.
        Assert.True(tutorials != null);
        Assert.Same(tutorials, TutorialManager.Instance);
        Assert.Single(Object.FindObjectsOfType<TutorialManager>());
        Assert.True(overlay == null);
        Assert.False(OverlayCanvas.Initialized);
        Assert.NotNull(OverlayCanvas.Instance);
    }

    [Fact]
    public void MissionOfAParentCategoryCountsItsChildrensEvents()
    {
        var data = SaveTests.BootWithNewSave();
        // Kill is the parent of Kill_Goblin and Kill_Orc, so its mission counts events of either.
        data.DailyMission.Missions = new[]
        {
            new Mission { Type = (int)AchievementCategoryType.Kill, CompletitionValue = 5 },
            new Mission { Type = (int)AchievementCategoryType.Kill_Goblin, CompletitionValue = 5 },
            new Mission { Type = (int)AchievementCategoryType.Kill_Orc, CompletitionValue = 1 },
        };

        DailyMissionManager.INTERNAL_Consume(AchievementCategoryType.Kill_Goblin_Mage);
        DailyMissionManager.INTERNAL_Consume(AchievementCategoryType.Kill_Orc_Elite);
        DailyMissionManager.INTERNAL_Consume(AchievementCategoryType.Kill_Orc_Normal);
        DailyMissionManager.INTERNAL_Consume(AchievementCategoryType.Shoot_Fire);

        // Trace: Kill counts all three kills (3) and Kill_Goblin the mage (1). Kill_Orc stays at
        // 1, its CompletitionValue, after two orc events. Shoot_Fire feeds none.
        Assert.Equal(new[] { 3, 1, 1 }, System.Array.ConvertAll(data.DailyMission.Missions, m => m.CurrentValue));
    }

    [Fact]
    public void ProtoLoaderReadsDocumentsBeforeResources()
    {
        GameHost.Boot();
        ProtoLoader<TinySettings>.RecacheInstance();
        try
        {
            var bundled = TinySettings.Instance;
            Assert.Contains("Log: Loaded from resources: TinySettings_proto", GameHost.Log);
            int gold = bundled.StartGoldAndroid;
            Assert.True(gold > 0);

            bundled.StartGoldAndroid = gold + 1;
            // Writing the persistent file and reloading gives a new object with gold + 1, so the
            // file is read before the resource. Deleting the file brings the bundled value back.
            bundled.SavePersistentFile();
            ProtoLoader<TinySettings>.RecacheInstance();
            Assert.NotSame(bundled, TinySettings.Instance);
            Assert.Equal(gold + 1, TinySettings.Instance.StartGoldAndroid);

            File.Delete(ProtoLoader<TinySettings>.SERIALIZED_PERSISTENT_FILENAME);
            ProtoLoader<TinySettings>.RecacheInstance();
            Assert.Equal(gold, TinySettings.Instance.StartGoldAndroid);
        }
        finally
        {
            // Runs even when an assert fails, so later tests load the bundled settings again.
            File.Delete(ProtoLoader<TinySettings>.SERIALIZED_PERSISTENT_FILENAME);
            ProtoLoader<TinySettings>.RecacheInstance();
        }
    }

    [Fact]
    public void ForceDespawnAllFreesTheItemsInUseBesideOnesAlreadyFreeAndTheyAreReusedAfter()
    {
        GameHost.Boot();
        var pool = new SerializeableGameObjectPool { ReferenceObject = new GameObject("Pooled", typeof(BaseBehaviourPoolable)) };
        var items = new[] { pool.Spawn(Vector3.zero), pool.Spawn(Vector3.zero), pool.Spawn(Vector3.zero) };
        // This item is already free, so the force-despawn must not add it to the free list twice.
        items[0].Despawn();

        pool.ForceDespawnAll();

        Assert.All(items, item => Assert.False(item.gameObject.activeSelf));
        // Three spawns must return exactly the three original objects: no new instances and no
        // duplicates.
        var reused = Enumerable.Range(0, 3).Select(n => pool.Spawn(Vector3.zero).gameObject).ToList();
        Assert.All(items, item => Assert.Contains(item.gameObject, reused));
    }

    [Fact]
    public void LoopingIndexPlusANegativeStepMovesBackAndWraps()
    {
        var index = new LoopingIndex(5);
        index.Set(1);

        // Length 5 from index 1: 1 - 2 = -1 wraps to 4, while 1 + 2 = 3.
        Assert.Equal(4, index + -2);
        Assert.Equal(3, index + 2);
    }
}
