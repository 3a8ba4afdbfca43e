/*
 * Exercises gameplay rules on a freshly booted game: saving on app pause, the play balancer, spawn
 * generation from a level pattern, and PhysicsExtension projectile math. NewPattern overwrites the
 * loaded Enemies and LevelSettings assets with two enemy types and one level. Dispose clears those
 * asset instances so the next test loads them unedited.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameplayTests : IDisposable
{
    /// <summary>
    /// xUnit disposes the class instance after every test.
    /// </summary>
    public void Dispose()
    {
        ScriptableObjectBase<Enemies>.instance = null;
        ScriptableObjectBase<LevelSettings>.instance = null;
    }

    static TinyData NewGame()
    {
        GameHost.Boot();
        GameHost.Frames(3);
        StoryData.Seed();
        return TinyData.Instance;
    }

    static LevelGeneratorPattern NewPattern(int simultaneous)
    {
        Enemies.Instance.EnemyInfos = new List<EnemyInfo>
        {
            new EnemyInfo { RunSpeed = 10f },
            new EnemyInfo { RunSpeed = 10f, OverridePath = 4 }
        };
        var pattern = new LevelGeneratorPattern
        {
            SimultaniousEnemiesOnScreen = simultaneous, MinDelay = 3f, MaxDelay = 3f, FirstEnemy = 1,
            EnemiesDistribution = new List<int> { 2, 1 }
        };
        LevelSettings.Instance.Levels = new List<Level> { new Level { Pattern = pattern } };
        return pattern;
    }

    [Fact]
    public void AppPauseEndsTheSessionAndSavesIt()
    {
        var td = NewGame();
        td.Gold = 1234;
        long before = DateTime.UtcNow.Ticks;

        Player.Pause(true);

        // Dropping the in-memory saves forces a read from disk, which proves Pause(true) wrote the
        // gold and the session end time.
        GameHost.ForgetSaves();
        td = TinyData.Instance;
        Assert.Equal(1234, td.Gold);
        Assert.InRange(td.Sessions.Last().EndTime, before, DateTime.UtcNow.Ticks);
    }

    [Fact]
    public void BalancerEasesAfterDefeatsHardensAfterWinsByStarsAndStaysWithinBounds()
    {
        var td = NewGame();
        NewPattern(2);
        new GameObject("GameControl").AddComponent<GameControl>();
        td.BalanceModifier = 0;

        // Trace: a defeat raises the modifier from 0 to 6, a win brings it back to 0, and a defeat
        // from 98 stops at the bound 100.
        PlayBalancer.Evaluate(false);
        Assert.Equal(6, td.BalanceModifier);
        PlayBalancer.Evaluate(true);
        Assert.Equal(0, td.BalanceModifier);
        td.BalanceModifier = 98;
        PlayBalancer.Evaluate(false);
        Assert.Equal(100, td.BalanceModifier);

        Assert.Equal(0.8f, PlayBalancer.EnemySpeedModifier, 4);
        Assert.Equal(0.7f, PlayBalancer.CooldownReduction, 4);
        Assert.Equal(1, PlayBalancer.SimultaniousEnemyModifier);
    }

    [Fact]
    public void GeneratedSpawnsHoldEveryEnemyLeadWithTheFirstAndWaitForRoomOnScreen()
    {
        NewGame();
        var pattern = NewPattern(1);

        pattern.Generate(0);

        var spawns = GameControl.SpawnInfos;
        // Four spawns: enemy 1 leading, two of enemy 0 and one more of enemy 1. Enemy 1 keeps its
        // override path 4, and the rest take path 2.
        Assert.Equal(4, spawns.Count);
        Assert.Equal(1, spawns[0].EnemyID);
        Assert.Equal(2, spawns.Count(s => s.EnemyID == 0));
        Assert.All(spawns, s => Assert.Equal(s.EnemyID == 1 ? 4 : 2, s.PathID));
        // Only one enemy fits on screen, so each delay trails the previous one by at least that
        // enemy's time on screen.
        for (int i = 1; i < spawns.Count; i++)
            Assert.True(spawns[i].Delay - spawns[i - 1].Delay >= Enemies.Instance.EnemyInfos[spawns[i - 1].EnemyID].GetTimeSpentOnScreen());
    }

    [Fact]
    public void AStrugglingPlayerFacesOneFewerEnemyAtATimeButNeverNone()
    {
        var td = NewGame();
        // Generate rewrites SimultaniousEnemiesOnScreen in place, so each case builds a fresh
        // pattern. At modifier 70, two drops to one and one stays one.
        td.BalanceModifier = 70;

        var pattern = NewPattern(2);
        pattern.Generate(0);
        Assert.Equal(1, pattern.SimultaniousEnemiesOnScreen);

        pattern = NewPattern(1);
        pattern.Generate(0);
        Assert.Equal(1, pattern.SimultaniousEnemiesOnScreen);
    }

    [Fact]
    public void AShotLandsWhereDistanceTraveledSays()
    {
        var force = new Vector3(0f, 0f, 25f);
        foreach (float degrees in new[] { -10f, 0f, 30f, 60f })
        {
            float angle = degrees * Mathf.Deg2Rad;
            float distance = PhysicsExtension.DistanceTraveled(force, 12f, angle);
            Assert.True(distance > 0f);
            // DistanceTraveled is where the flight, launched from height 12, comes back to height
            // 0, for negative angles too.
            Assert.Equal(0f, PhysicsExtension.HeightAtX(force, 12f, distance, angle), 2);
        }
    }

    [Fact]
    public void AGoblinArrowAimedAtATargetReachesItAndOutOfReachFliesAtTheFarthestAngle()
    {
        var velocity = new Vector3(20f, 0f, 0f);
        // A target 30 ahead and 8 below has two firing angles, the steeper one being
        // AngleHigherRadian.
        var aim = PhysicsExtension.AngleToHitCoordinate(velocity, 30f, -8f);
        Assert.True(aim.AngleHigherRadian > aim.AngleLowerRadian);

        float time = PhysicsExtension.TimeOfFlight(velocity, -8f, aim.AngleHigherRadian);
        var landed = PhysicsExtension.PositionAtTimeDelta(velocity, Vector2.zero, aim.AngleHigherRadian, time);
        Assert.Equal(30f, landed.x, 2);
        Assert.Equal(-8f, landed.y, 2);
        // The lower angle passes through the same point.
        Assert.Equal(-8f, PhysicsExtension.HeightAtX(velocity, 0f, 30f, aim.AngleLowerRadian), 2);

        // Out of reach, both angles become 45 degrees, the farthest-reaching angle to level
        // ground.
        var far = PhysicsExtension.AngleToHitCoordinate(velocity, 500f, 0f);
        Assert.Equal(far.AngleHigherRadian, far.AngleLowerRadian);
        Assert.Equal(45f, far.AngleHigherRadian * Mathf.Rad2Deg, 2);
    }
}
