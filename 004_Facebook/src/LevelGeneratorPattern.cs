/*
 * Builds the enemy spawn schedule for one level into GameControl.SpawnInfos. Generate expands
 * EnemiesDistribution into a list of enemy types, passes it through ArrayExtension.Randomize and
 * can force a fixed first enemy. It then moves a time cursor forward and spawns the next enemy
 * only while fewer enemies than the cap are still on screen. Each spawn gets a path and a delay,
 * and its leave time is kept so the cap can be enforced.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class LevelGeneratorPattern
{
    public string Name;
    public string GUID;

    public int SimultaniousEnemiesOnScreen;
    public float MinDelay;
    public float MaxDelay;

    /// <summary>
    /// Weights for each path index; with these defaults only the third path has any weight.
    /// </summary>
    public int[] PathDistribution = new int[]{ 0, 0, 100, 0, 0 };

    public List< int > EnemiesDistribution = new List< int >();

    public int FirstEnemy = -1;
    public int LastEnemy = -1;
    public LevelGeneratorPattern()
    {
        MinDelay = 3f;
        MaxDelay = 6f;
    }

    public void Generate( int level )
    {
        Level levelInfo = ScriptableObjectBase< LevelSettings >.Instance.Levels[ level ];
        // The cap is lowered by the balancer modifier but never below one, because a cap of zero
        // would let no enemy spawn and the loop would never end.
        SimultaniousEnemiesOnScreen = Mathf.Max(SimultaniousEnemiesOnScreen - PlayBalancer.SimultaniousEnemyModifier, 1);
        GameControl.SpawnInfos.Clear();

        float latestDelay = 0;

        int count = 0;
        // A forced first enemy reserves slot 0. Example: distribution {2, 1} with FirstEnemy 3
        // gives four slots, [reserved, 0, 0, 1], and slot 0 is later set to 3.
        int additionalOffset = (FirstEnemy > - 1) ? 1 : 0;

        int[] enemies = new int[ EnemiesDistribution.Sum() + additionalOffset ];

        int index = additionalOffset;
        for ( int i = 0, imax = EnemiesDistribution.Count; i < imax; i++ )
        {
            for ( int j = 0, jmax = EnemiesDistribution[ i ]; j < jmax; j++ )
            {
                enemies[ index ] = i;
                index++;
            }
        }

        enemies = ArrayExtension.Randomize<int>(enemies, 0, additionalOffset);

        if (FirstEnemy > -1)
        {
            enemies[0] = FirstEnemy;
        }

        float[] removeDelays = new float[ enemies.Length ];
        while ( count < enemies.Length )
        {
            int enemiesOnScreen = 0;
            // Counts the scheduled enemies whose leave time is still after the cursor, meaning
            // they are still on screen.
            for ( int i = 0; i < count; i++ )
            {
                if ( removeDelays[ i ] > latestDelay )
                {
                    enemiesOnScreen++;
                }
            }

            if ( enemiesOnScreen < SimultaniousEnemiesOnScreen )
            {
                int enemyType = enemies[ count ];
                EnemyInfo enemyInfo = ScriptableObjectBase< Enemies >.Instance.EnemyInfos[ enemyType ];

                int pathType = enemyInfo.OverridePath > 0? enemyInfo.OverridePath : ArrayExtension.RandomIndexByWeight( PathDistribution );

                if (enemyInfo.Throwing)
                {
                    latestDelay += Random.Range(PlayBalancer.AdditionalDelayWhenThrowing, PlayBalancer.AdditionalDelayWhenThrowing);
                }

                GameControl.SpawnInfos.Add( new SpawnInfo() { EnemyID = enemyType, PathID = pathType, Delay = latestDelay } );
                removeDelays[count] = latestDelay + ScriptableObjectBase<Enemies>.Instance.EnemyInfos[enemyType].GetTimeSpentOnScreen();

                count++;

                if (enemyInfo.Throwing)
                {
                    latestDelay += Random.Range(PlayBalancer.AdditionalDelayWhenThrowing, PlayBalancer.AdditionalDelayWhenThrowing);
                }
            }

            // The cursor advances even when the cap blocks a spawn, so a full screen waits until
            // an enemy leaves. Example: cap 1, first enemy 10 s on screen, gaps near 4.5 s:
            // cursors 4.5 and 9 are skipped, and the next spawn lands near 13.5.
            latestDelay += Random.Range( MinDelay + PlayBalancer.AdditionalDelay, MaxDelay + PlayBalancer.AdditionalDelay );
        }

    }

}
