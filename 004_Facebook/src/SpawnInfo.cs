/*
 * Serializable spawn entry; ToString prints "PathID: EnemyID Delay".
 */
using System;

[Serializable]
public class SpawnInfo
{
    public int PathID;
    public int EnemyID;
    public float Delay;

    public override string ToString()
    {
        return PathID + ": " + EnemyID + " " + Delay;
    }
}
