/*
 * Plays real scenes: the back key in the main menu, shooting goblins by touch, goblins' HP bars,
 * goblin archers hurting the shooter, the tar and ballista slots, and the camera while the
 * ballista flies. LevelTests.PlayDay starts a day, and SpawnEnemy adds enemies by EnemyID and
 * PathID. NextGoblin waits frame by frame for a living enemy. Kills are checked through the
 * Kill_Goblin daily mission's count.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class PlayTests
{
    [Fact]
    public void TheBackKeyInTheMainMenuOpensTheExitDialogAndCancelClosesIt()
    {
        GameHost.Boot();
        GameManager.LoadLevel("Main_menu");
        GameHost.Loaded();
        Assert.NotNull(Object.FindObjectOfType<AndroidInputChecker>());
        // AndroidExitGUI is not built until the first Escape press.
        Assert.False(AndroidExitGUI.Initialized);

        Device.Press(KeyCode.Escape);
        Device.Release(KeyCode.Escape);
        GameHost.Frames(2);
        var exit = AndroidExitGUI.Instance;
        Assert.True(AndroidExitGUI.Initialized && exit.gameObject.activeSelf);
        // The dialog pauses the game by setting timeScale to 0, and Cancel puts it back to 1.
        Assert.Equal(0f, Time.timeScale);

        exit.OnCancelButton();
        Assert.False(exit.gameObject.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        GameHost.AssertNoErrorLogged();
    }

    static BaseEnemy NextGoblin()
    {
        BaseEnemy goblin = null;
        // Returns null if no living enemy appears within 3000 frames.
        for (int i = 0; i < 3000 && goblin == null; i++)
        {
            GameHost.Frames(1);
            goblin = Object.FindObjectsOfType<BaseEnemy>().FirstOrDefault(g => g.IsAlive);
        }
        return goblin;
    }

    static int KillGoblinMission()
    {
        return TinyData.Instance.DailyMission.Missions.Single(m => m.Type == (int)AchievementCategoryType.Kill_Goblin).CurrentValue;
    }

    [Fact]
    public void ATouchDragAndReleaseShootsArrowsThatKillTheGoblinComingDownItsPathAndTheKillIsCounted()
    {
        LevelTests.PlayDay(4);
        // The spawn count and the normal arrow stock, GameArrows[0], are taken before any shot.
        int spawns = GameControl.SpawnInfos.Count, arrows = GameControl.GameArrows[0].CurrentQuantity;
        var goblin = NextGoblin();

        int shots = 0;
        // At most four shots are fired, and each one must hit; shots ends as the number fired.
        for (; goblin.IsAlive && shots < 4; shots++) Assert.True(LevelTests.ShootAt(goblin));

        Assert.False(goblin.IsAlive);
        var stuck = Object.FindObjectsOfType<Arrow>();
        // Every fired arrow is stuck in the goblin and cost one arrow. With ten spawns, the
        // counter reads "9/10".
        Assert.Equal(shots, stuck.Length);
        Assert.All(stuck, a => Assert.Same(goblin, a.GetComponentInParent<HitEvent>().HitInterface));
        Assert.Equal(arrows - shots, GameControl.GameArrows[0].CurrentQuantity);
        Assert.Equal(spawns - 1 + "/" + spawns, EnemiesGUI.Instance.CounterText.text);
        Assert.Equal(new[] { goblin.EnemyId }, GameControl.CurrentStat.EnemiesKilled);
        Assert.Equal(1, KillGoblinMission());
        GameHost.AssertNoErrorLogged();
    }

    [Fact]
    public void AWoundedGoblinThatDiesGivesBackItsHpBarOnceSoEveryWoundedGoblinKeepsItsOwn()
    {
        var control = LevelTests.PlayDay(4);
        // Four goblins of EnemyID 0, on paths 0 to 3.
        for (int path = 0; path < 4; path++) control.SpawnEnemy(new SpawnInfo { EnemyID = 0, PathID = path });
        GameHost.Seconds(1);
        var goblins = Object.FindObjectsOfType<BaseEnemy>().Where(g => g.IsAlive).Take(4).ToArray();
        Assert.Equal(4, goblins.Length);

        // Goblin 0 is wounded, then goblin 1, then goblin 0 dies to a head hit; goblins 2 and 3
        // are wounded after that. Each living goblin must have exactly one bar, at its HPTransform
        // plus the bar's offset, so the dead goblin's bar came back once and was not given to two
        // goblins.
        goblins[0].Hit(HitTypeEnum.Chest, ArrowType.Normal, 0);
        goblins[1].Hit(HitTypeEnum.Chest, ArrowType.Normal, 0);
        goblins[0].Hit(HitTypeEnum.Head, ArrowType.Normal, 0);
        Assert.False(goblins[0].IsAlive);
        goblins[2].Hit(HitTypeEnum.Chest, ArrowType.Normal, 0);
        goblins[3].Hit(HitTypeEnum.Chest, ArrowType.Normal, 0);
        Assert.All(goblins.Skip(1), g => Assert.Single(HPBarGUI.Instances, b => b.transform.position == g.HPTransform.position + b.Follower.Offset));
        GameHost.AssertNoErrorLogged();
    }

    [Fact]
    public void GoblinArchersArrowsLowerTheShootersHpAndAtZeroTheDayIsLost()
    {
        var control = LevelTests.PlayDay(4);
        // Five EnemyID 5 enemies on paths 0 to 4; the killer name checked below is GoblinArcher.
        for (int path = 0; path < 5; path++) control.SpawnEnemy(new SpawnInfo { EnemyID = 5, PathID = path });

        var shooter = Shooter.Instance;
        // Waits up to 1200 frames for the first wound to the shooter.
        for (int i = 0; i < 1200 && !shooter.IsDamaged; i++) GameHost.Frames(1);
        var bar = HPBarGUI.Instances.Single(); // no goblin is hurt, so only the shooter shows one
        Assert.Equal(100, bar.MaxHP);
        // Hurt but alive: between 1 and 90 of 100 HP.
        Assert.InRange(bar.CurrentHP, 1, 90);
        Assert.Contains(Object.FindObjectsOfType<GoblinArcherArrow>(), a => a.transform.parent == shooter.Target);

        // Waits up to 600 more frames for the day to end.
        for (int i = 0; i < 600 && GameControl.IsPlaying; i++) GameHost.Frames(1);
        Assert.False(shooter.IsAlive);
        Assert.True(GameControl.IsGameOver);
        Assert.False(ArrowSpawner.Instance.CanShoot);
        // The record at index 3 holds a single stat: a game over caused by a GoblinArcher.
        var stat = TinyData.Instance.CompletedLevels[3].LevelStats.Single();
        Assert.Equal(LevelStat.EndTypeEnum.GameOver, stat.EndType);
        Assert.Equal("GoblinArcher", stat.KillerName);
        GameHost.Seconds(4);
        Assert.True(GameOverGUI.Instance.IsActive);
        GameHost.AssertNoErrorLogged();
    }

    [Fact]
    public void TheTarFromItsSlotBurnsTheGoblinOnTheTowerAndTheBallistaFromItsSlotKillsTheGoblinsOnThePaths()
    {
        var control = LevelTests.PlayDay(2, 3, 6);
        var slots = IngameGUI.Instance;
        var goblin = NextGoblin();
        // Waits up to 3000 frames for the star count to fall from three to two.
        for (int i = 0; i < 3000 && GameControl.StarCount == 3; i++) GameHost.Frames(1);
        Assert.Equal(2, GameControl.StarCount);

        // The tar slot restores the third star within 60 frames, plays the burn animation on the
        // first goblin found and greys the slot.
        slots.TarAbility.OnClickHandler.OnPointerClick(new PointerEventData(EventSystem.current));
        for (int i = 0; i < 60 && GameControl.StarCount == 2; i++) GameHost.Frames(1);
        Assert.Equal(3, GameControl.StarCount);
        Assert.True(goblin.GetComponentInChildren<Animation>().IsPlaying("tower_in1_burn"));
        Assert.True(slots.TarAbility.Image.IsGray);

        control.SpawnEnemy(new SpawnInfo { EnemyID = 0, PathID = 1 });
        control.SpawnEnemy(new SpawnInfo { EnemyID = 1, PathID = 3 });
        GameHost.Seconds(3);
        var goblins = Object.FindObjectsOfType<BaseEnemy>().Where(g => g.IsAlive).ToArray();
        Assert.True(goblins.Length >= 2);
        // The Kill_Goblin count is taken before the ballista, so each goblin it kills must add
        // exactly one.
        int killed = KillGoblinMission();
        slots.SpecialAbility.OnClickHandler.OnPointerClick(new PointerEventData(EventSystem.current));
        GameHost.Seconds(2);
        Assert.All(goblins, g => Assert.False(g.IsAlive));
        Assert.Equal(killed + goblins.Length, KillGoblinMission());
        Assert.True(slots.SpecialAbility.Image.IsGray);
        GameHost.AssertNoErrorLogged();
    }

    [Fact]
    public void WhileTheBallistaFliesAtTheFirstGoblinTheCameraTurnsToAGoblinOnAnotherPath()
    {
        var control = LevelTests.PlayDay(2, 3, 6);
        var goblin = NextGoblin();
        IngameGUI.Instance.SpecialAbility.OnClickHandler.OnPointerClick(new PointerEventData(EventSystem.current));
        // The new goblin goes on path 3 if the first goblin is on path 1, and on path 1 otherwise,
        // so it is always on another path. Two frames later the first goblin is marked dead and
        // CurrentIndex has moved to the new path.
        int path = goblin.PathIndex == 1 ? 3 : 1;
        control.SpawnEnemy(new SpawnInfo { EnemyID = 0, PathID = path });
        GameHost.Frames(2);
        Assert.True(goblin.MarkAsDead);
        Assert.Equal(path, control.CurrentIndex);
    }
}
