using System;
using System.Collections.Generic;
using System.Linq;
using PoolManagement;
using UnityEngine;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// Builds a scene object as a scene load would: its named serialized references (arrays get
    /// five slots) are set before it awakes.
    /// </summary>
    internal static T FromScene<T>(params string[] references) where T : MonoBehaviour
    {
        return FromScene<T>(null, references);
    }

    internal static T FromScene<T>(Action<T> wire, params string[] references) where T : MonoBehaviour
    {
        return Build<T>(new GameObject(typeof(T).Name), wire, references);
    }

    static T Build<T>(GameObject go, Action<T> wire, string[] references) where T : MonoBehaviour
    {
        go.SetActive(false);
        var component = go.AddComponent<T>();
        foreach (string name in references)
        {
            var field = typeof(T).GetField(name);
            var type = field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType;
            Func<int, object> part = i => type == typeof(GameObject) ? new GameObject(name + i) : new GameObject(name + i).AddComponent(type);
            if (field.FieldType.IsArray)
            {
                var array = Array.CreateInstance(type, 5);
                for (int i = 0; i < 5; i++) array.SetValue(part(i), i);
                field.SetValue(component, array);
            }
            else field.SetValue(component, part(0));
        }
        wire?.Invoke(component);
        go.SetActive(true);
        return component;
    }

    /// <summary>
    /// Builds a level scene's own objects as its load would, after the pools are cleared as a level load does.
    /// </summary>
    internal static GameControl LevelScene()
    {
        ObjectPool.ClearCache();
        var control = FromScene<GameControl>();
        FromScene<SafeFrameManagment.SceneManager>(s => s.CameraPositions = new Vector3[5]);
        FromScene<CameraRotator>(c => c.Rotations = new Quaternion[5]);
        FromScene<PathManager>(m => Array.ForEach(m.Paths, p => p.Renderers = new Renderer[0]), "Paths");
        FromScene<Shooter>(s =>
        {
            s.Target = new GameObject("Target").transform;
            s.HPTransform = new GameObject("HPTransform").transform;
            s.Anim = s.gameObject.AddComponent<Animation>();
            foreach (var clip in new[] { "shooting", "idle", "fall", "death", "pain", "aim", "pulling" }) s.Anim.AddClip(new AnimationClip(), clip);
        });
        FromScene<BillboardManager>();
        FromScene<GlobalPool>(g =>
        {
            g.Dandelion = new DandelionPoolHolder { ReferenceObject = Resources.Load<GameObject>("Effects/Dandelion") };
            g.CorpseFlies = new CorpseFliesPoolHolder { ReferenceObject = Resources.Load<GameObject>("Effects/CorpseFlies") };
            g.LightningKill = new LightningKillPoolHolder { ReferenceObject = Resources.Load<GameObject>("Effects/LightningKill") };
        });
        FromScene<ArrowSpawner>(s => s.Line.material = new Material((Shader)null), "Line");
        FromScene<MiniMapGUI>("Minimap", "Path0", "Path1", "Path2", "Path3", "Path4", "StartPath");
        FromScene<EnemiesGUI>("Icon", "CounterText").FormatString = "{0}/{1}";
        FromScene<IngameGUI>(g =>
        {
            g.Pulsing = FromScene<UIAlphaPulsing>(p => p.Target = new GameObject("Target").AddComponent<UnityEngine.UI.Image>());
            g.TarAbility = FromScene<SpecialSlotItemGUI>("Image", "PlusSign", "Circle", "OnClickHandler");
            g.SpecialAbility = FromScene<SpecialSlotItemGUI>("Image", "PlusSign", "Circle", "OnClickHandler");
        }, "ArrowSprites", "ArrowSpritesSelection", "ArrowQuantities", "ArrowQuantityBackgrounds", "ArrowButtons", "ArrowPulseScripts",
            "BuyIcons", "WarningText", "IngameRewardRT");
        return control;
    }

    /// <summary>
    /// Starts day 4 of the first story in its scene and plays on until its day hint is over and the shooter can shoot.
    /// </summary>
    static GameControl PlayDay4()
    {
        GameHost.Boot();
        GameHost.Frames(3);
        var td = TinyData.Instance;
        while (td.CompletedLevels.Count < 4) td.CompletedLevels.Add(new CompletedLevel());
        td.SelectedLevel = 3;

        var control = LevelScene();
        GameHost.Frames(1);
        Assert.False(ArrowSpawner.Instance.CanShoot);
        for (int i = 0; i < 600 && !ArrowSpawner.Instance.CanShoot; i++) GameHost.Frames(1);
        return control;
    }

    [Fact]
    public void AChosenDayStartsAfterItsDayHintSpawnsItsGoblinsFromTheirPrefabsCountsKillsAndIsWonWhenAllItsEnemiesAreFinished()
    {
        var control = PlayDay4();
        var td = TinyData.Instance;

        Assert.Equal("level_3", GameControl.CurrentLevel.Pattern.Name);
        Assert.Equal(string.Format(LanguageManager.Get("level_selector_day_format"), LanguageManager.Get("level_selector_day"), 4), DayHintGUI.Instance.DayText.text);
        Assert.True(GameControl.IsPlaying);
        Assert.True(ArrowSpawner.Instance.CanShoot);
        Assert.Equal(td.Arrows[0].CurrentQuantityByCurrentBow, GameControl.GameArrows[0].CurrentQuantity);
        var spawns = GameControl.SpawnInfos;
        Assert.NotEmpty(spawns);
        Assert.Equal(spawns.Count + "/" + spawns.Count, EnemiesGUI.Instance.CounterText.text);

        var killed = new List<BaseEnemy>();
        for (int i = 0; i < 6000 && GameControl.IsPlaying; i++)
        {
            GameHost.Frames(1);
            var alive = UnityEngine.Object.FindObjectsOfType<BaseEnemy>().Where(g => g.IsAlive).ToArray();
            Assert.Equal(alive.Length, UnityEngine.Object.FindObjectsOfType<EnemyNode>().Length);
            foreach (var goblin in alive.Where(g => g.TimeDelta > 0.05f))
            {
                var info = Enemies.Instance.EnemyInfos[goblin.EnemyId];
                Assert.Equal(info.Name, goblin.name);
                Assert.Equal(info.EnemyType.ToString(), goblin.GetType().Name);
                Assert.Equal(0f, Vector3.Distance(TerrainInfo.Interpolation(control.PathList[goblin.PathIndex], goblin.TimeDelta), goblin.cachedTransform.position), 1);
                while (goblin.IsAlive) goblin.Hit(HitTypeEnum.Head, ArrowType.Normal, 0);
                killed.Add(goblin);
            }
        }

        td = TinyData.Instance;
        Assert.False(GameControl.IsPlaying);
        Assert.Equal(5, td.CompletedLevels.Count);
        Assert.Equal(3, td.CompletedLevels[3].StarCount);
        Assert.Equal(spawns.Select(s => s.EnemyID), killed.Select(g => g.EnemyId));
        Assert.Equal(spawns.Select(s => s.PathID), killed.Select(g => g.PathIndex));
        Assert.Equal("0/" + spawns.Count, EnemiesGUI.Instance.CounterText.text);
        // OnEnemyKilled records no kill once the last enemy has come out.
        Assert.Equal(spawns.SkipLast(1).Select(s => s.EnemyID), td.CompletedLevels[3].LevelStats.Single().EnemiesKilled);
        Assert.DoesNotContain(GameHost.Log, l => l.StartsWith("Exception") || l.Contains("Resources:"));
    }

    [Fact]
    public void AMinerDigsOutOfItsHoleThrowsRocksAndThenRunsForTheTower()
    {
        var control = PlayDay4();

        control.SpawnEnemy(new SpawnInfo { EnemyID = 6, PathID = 2 });
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<GoblinMiner>());
        Assert.Single(UnityEngine.Object.FindObjectsOfType<GoblinHole>());

        GameHost.Seconds(4);
        var miner = Assert.Single(UnityEngine.Object.FindObjectsOfType<GoblinMiner>());
        Assert.Equal(GameControl.CurrentPathways.GoblinMinerPoints[2], miner.TimeDelta);
        for (int i = 0; i < 300 && UnityEngine.Object.FindObjectsOfType<GoblinMinerRock>().Length == 0; i++) GameHost.Frames(1);
        Assert.Single(UnityEngine.Object.FindObjectsOfType<GoblinMinerRock>());

        GameHost.Seconds(6);
        Assert.True(miner.TimeDelta > GameControl.CurrentPathways.GoblinMinerPoints[2]);
        Assert.DoesNotContain(GameHost.Log, l => l.StartsWith("Exception") || l.StartsWith("Error"));
    }
}
