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
    /// Builds a level scene's own objects as its load would, after the pools are cleared as a level load does:
    /// the tower at the origin with the shooter on it, the ground, the cameras turned to the paths, the
    /// pools, the abilities and the screens; and the project's physics settings, by which the goblins'
    /// projectiles (layers 9, 10) pass through goblins (8, 10, 13) and one another.
    /// </summary>
    internal static GameControl LevelScene()
    {
        ObjectPool.ClearCache();
        var control = FromScene<GameControl>();
        FromScene<SafeFrameManagment.SceneManager>(s =>
        {
            s.CameraPositions = new Vector3[5];
            s.HitManager = s.gameObject.AddComponent<HitManager>();
            s.TowerAbility = new GameObject("Tar").AddComponent<Tar>();
            ((Tar)s.TowerAbility).TarEffect = new GameObject("TarEffect");
            s.NonTowerAbility = new GameObject("Ballista").AddComponent<NonTowerAbility>();
            s.NonTowerAbility.BallistaPrefab = Resources.Load<GameObject>("Ballista");
            s.NonTowerAbility.LaunchPoint = s.NonTowerAbility.transform;
            s.NonTowerAbility.LaunchPoint.position = new Vector3(0, 8, 0);
            s.TowerDestroy = new GameObject("TowerDestroy").AddComponent<TowerDestroy>();
            s.TowerDestroy.Effects = new[] { new GameObject("Normal"), new GameObject("Orc"), new GameObject("Bomber") };
        });
        FromScene<CameraRotator>(c => c.Rotations = Enumerable.Range(0, 5).Select(k => Quaternion.Euler(0, (k - 2) * 30, 0)).ToArray());
        FromScene<PathManager>(m => Array.ForEach(m.Paths, p => p.Renderers = new Renderer[0]), "Paths");
        var ground = new GameObject("Ground") { layer = 11 }.AddComponent<BoxCollider>();
        ground.size = new Vector3(200, 1, 200);
        ground.center = new Vector3(0, -0.5f, 0);
        FromScene<ScenePool>(p => p.Arrow = new ArrowPoolHolder { ReferenceObject = Resources.Load<GameObject>("Arrow") });
        FromScene<Shooter>(s =>
        {
            s.transform.position = new Vector3(0, 7, 0);
            s.Target = new GameObject("Target").transform;
            s.HPTransform = new GameObject("HPTransform").transform;
            s.Target.parent = s.HPTransform.parent = s.transform;
            s.Target.localPosition = new Vector3(0, 1, 0);
            s.HPTransform.localPosition = new Vector3(0, 2.2f, 0);
            // The shooter's hit box, around the Target the goblins aim at, as far as they miss it (MissRange).
            var body = s.Target.gameObject.AddComponent<BoxCollider>();
            body.size = new Vector3(1, 3.4f, 1);
            s.Target.gameObject.AddComponent<HitEvent>();
            s.Anim = s.gameObject.AddComponent<Animation>();
            foreach (var clip in new[] { "shooting", "idle", "fall", "death", "pain", "aim", "pulling" }) s.Anim.AddClip(new AnimationClip(), clip);
        });
        FromScene<BillboardManager>();
        FromScene<PostEffectManager>(p => p.PanelSettings = p.EndGameSettings = new PostEffectSetting(), "SourceCameras", "RenderCamera", "BackgroundTextures", "CanvasGO");
        FromScene<GlobalPool>(g =>
        {
            g.Dandelion = new DandelionPoolHolder { ReferenceObject = Resources.Load<GameObject>("Effects/Dandelion") };
            g.CorpseFlies = new CorpseFliesPoolHolder { ReferenceObject = Resources.Load<GameObject>("Effects/CorpseFlies") };
            g.LightningKill = new LightningKillPoolHolder { ReferenceObject = Resources.Load<GameObject>("Effects/LightningKill") };
        });
        FromScene<ArrowSpawner>(s =>
        {
            s.transform.position = new Vector3(0, 8, 0);
            s.Line.material = s.TutorialLine.material = new Material((Shader)null);
        }, "Line", "TutorialLine");
        FromScene<GameCamera>(c => c.gameObject.AddComponent<Camera>());
        FromScene<MiniMapGUI>("Minimap", "Path0", "Path1", "Path2", "Path3", "Path4", "StartPath");
        FromScene<EnemiesGUI>("Icon", "CounterText").FormatString = "{0}/{1}";
        FromScene<IngameGUI>(g =>
        {
            g.Pulsing = FromScene<UIAlphaPulsing>(p => p.Target = new GameObject("Target").AddComponent<UnityEngine.UI.Image>());
            g.TarAbility = FromScene<SpecialSlotItemGUI>(a => a.gameObject.AddComponent<RectTransform>(), "Image", "PlusSign", "Circle", "OnClickHandler");
            g.SpecialAbility = FromScene<SpecialSlotItemGUI>(a => a.gameObject.AddComponent<RectTransform>(), "Image", "PlusSign", "Circle", "OnClickHandler");
            g.gameObject.AddComponent<Canvas>(); // the screen's canvas, which holds its arrow slots
            foreach (var button in g.ArrowButtons) button.transform.SetParent(g.transform);
            foreach (var slot in new[] { g.TarAbility, g.SpecialAbility })
            {
                slot.transform.SetParent(g.transform);
                slot.OnClickHandler.transform.SetParent(slot.transform);
            }
        }, "ArrowSprites", "ArrowSpritesSelection", "ArrowQuantities", "ArrowQuantityBackgrounds", "ArrowButtons", "ArrowPulseScripts",
            "BuyIcons", "WarningText", "IngameRewardRT");
        return control;
    }

    /// <summary>
    /// Starts a day of the first story in its scene, as a player who has come to day 4 and seen the given
    /// tutorials, and plays on until its day hint is over and the shooter can shoot.
    /// </summary>
    internal static GameControl PlayDay(int day, params int[] tutorialsSeen)
    {
        GameHost.Boot();
        GameHost.Frames(3);
        var td = TinyData.Instance;
        while (td.CompletedLevels.Count < 4) td.CompletedLevels.Add(new CompletedLevel());
        td.SelectedLevel = day - 1;
        foreach (int tutorial in tutorialsSeen) td.TutorialsSeen = td.TutorialsSeen.AddBit(tutorial);
        Assert.False(TinyData.HasClaimableDailMission); // the main menu's look, which makes today's missions

        var control = LevelScene();
        GameHost.Frames(1);
        Assert.False(ArrowSpawner.Instance.CanShoot);
        for (int i = 0; i < 600 && !ArrowSpawner.Instance.CanShoot; i++) GameHost.Frames(1);
        return control;
    }

    static float FromTower(Vector3 point)
    {
        return new Vector2(point.x, point.z).magnitude;
    }

    /// <summary>
    /// How far from the tower the tip of an arrow let go now comes down to the height, and when (ArrowPhysic, the
    /// flight the arrow takes).
    /// </summary>
    static float Landing(float height, out float time)
    {
        var flight = new ArrowPhysic();
        flight.Setup(ArrowSpawner.Instance.transform.position, 6, ArrowSpawner.Instance.Force, CameraRotator.CurrentRotation, Vector3.zero, Vector3.zero, Vector3.zero);
        for (int i = 1; i <= 200; i++)
        {
            var at = TerrainInfo.Interpolation(flight.Points, i / 200f);
            var tip = at + (at - TerrainInfo.Interpolation(flight.Points, (i - 1) / 200f)).normalized * 0.5f;
            time = flight.TimeOfFlight * i / 200f;
            if (tip.y <= height) return FromTower(tip);
        }
        time = 0;
        return 0;
    }

    /// <summary>
    /// Shoots at a goblin on the path the camera faces as a player does: a finger touches the screen and drags
    /// (down raises the aim) until the arrow would come down to the goblin's head a little in front of it, and
    /// lifts when the goblin, walking on in view, will be there as the arrow is; then the arrow flies until it
    /// strikes something. Returns whether it struck the goblin.
    /// </summary>
    internal static bool ShootAt(BaseEnemy goblin)
    {
        for (int i = 0; i < 600 && !ArrowSpawner.Instance.CanShoot; i++) GameHost.Frames(1);
        var path = GameControl.Instance.PathList[goblin.PathIndex];
        float head = goblin.HeadCollider.bounds.center.y, last = goblin.TimeDelta;
        var finger = new Vector2(700, 400);
        Device.Touch(0, finger);
        Device.Touch(0, finger += new Vector2(0, -1));
        GameHost.Frames(1);
        for (int i = 0; i < 600 && goblin.IsAlive && GameControl.IsPlaying; i++)
        {
            GameHost.Frames(1);
            float rate = goblin.TimeDelta - last;
            last = goblin.TimeDelta;
            float landing = Landing(head, out float time);
            float gap = FromTower(TerrainInfo.Interpolation(path, goblin.TimeDelta + rate * (time / Time.deltaTime + 2))) - landing;
            bool walking = goblin.CurrentAction == BaseEnemy.ActionEnum.None && goblin.TimeDelta > GameControl.CurrentPathways.OffScreenPoints[goblin.PathIndex];
            if (walking && gap <= 0 && gap > -0.2f) break;
            if (gap < 0 || gap > 2) Device.Touch(0, finger += new Vector2(0, gap < 0 ? 4 : -4));
        }
        Device.Lift(0);
        var stats = GameControl.CurrentStat.ArrowsStats;
        int shots = stats.Count;
        for (int i = 0; i < 300 && stats.Count == shots && GameControl.IsPlaying; i++) GameHost.Frames(1);
        return stats.Count > shots && stats.Last().DidHit;
    }

    [Fact]
    public void AChosenDayStartsAfterItsDayHintSpawnsItsGoblinsFromTheirPrefabsAndIsWonByShootingThemAll()
    {
        var control = PlayDay(4);
        var td = TinyData.Instance;

        Assert.Equal("level_3", GameControl.CurrentLevel.Pattern.Name);
        Assert.Equal(string.Format(LanguageManager.Get("level_selector_day_format"), LanguageManager.Get("level_selector_day"), 4), DayHintGUI.Instance.DayText.text);
        Assert.True(GameControl.IsPlaying);
        Assert.True(ArrowSpawner.Instance.CanShoot);
        Assert.Equal(td.Arrows[0].CurrentQuantityByCurrentBow, GameControl.GameArrows[0].CurrentQuantity);
        var spawns = GameControl.SpawnInfos;
        Assert.NotEmpty(spawns);
        Assert.Equal(spawns.Count + "/" + spawns.Count, EnemiesGUI.Instance.CounterText.text);

        var seen = new HashSet<BaseEnemy>();
        for (int i = 0; i < 20000 && GameControl.IsPlaying; i++)
        {
            var alive = UnityEngine.Object.FindObjectsOfType<BaseEnemy>().Where(g => g.IsAlive).ToArray();
            Assert.Equal(alive.Length, UnityEngine.Object.FindObjectsOfType<EnemyNode>().Length);
            foreach (var goblin in alive.Where(g => g.TimeDelta > 0.05f && seen.Add(g)))
            {
                var info = Enemies.Instance.EnemyInfos[goblin.EnemyId];
                Assert.Equal(info.Name, goblin.name);
                Assert.Equal(info.EnemyType.ToString(), goblin.GetType().Name);
                Assert.Equal(0f, Vector3.Distance(TerrainInfo.Interpolation(control.PathList[goblin.PathIndex], goblin.TimeDelta), goblin.cachedTransform.position), 1);
            }
            var target = alive.Where(g => g.PathIndex == control.CurrentIndex).OrderByDescending(g => g.TimeDelta).FirstOrDefault();
            if (target != null) ShootAt(target);
            else GameHost.Frames(1);
        }

        td = TinyData.Instance;
        Assert.False(GameControl.IsPlaying);
        Assert.Equal(5, td.CompletedLevels.Count);
        Assert.Equal(3, td.CompletedLevels[3].StarCount);
        Assert.Equal("0/" + spawns.Count, EnemiesGUI.Instance.CounterText.text);
        var killed = td.CompletedLevels[3].LevelStats.Single().EnemiesKilled;
        Assert.Equal(spawns.Count, killed.Count);
        Assert.All(killed, id => Assert.Contains(spawns, s => s.EnemyID == id));
        GameHost.AssertNoErrorLogged();
    }

    [Fact]
    public void AMinerDigsOutOfItsHoleThrowsRocksAndThenRunsForTheTower()
    {
        var control = PlayDay(4);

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
