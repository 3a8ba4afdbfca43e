/*
 * The ballista: the special ability aimed off the tower. Activate launches one pooled Ballista
 * projectile (Ballista.cs) at every living enemy on the paths, one after another, and marks each
 * target as dead so that it is not targeted twice (a goblin mage's shield clears the mark again).
 */
using System.Collections.Generic;
using PoolManagement;
using UnityEngine;

public class NonTowerAbility : MonoBehaviour
{
    public GameObject BallistaPrefab;

    public Transform LaunchPoint;

    /// <summary>
    /// Seconds between two launched projectiles.
    /// </summary>
    public float DelayBetweenShots = 0.1f;

    public virtual void Activate()
    {
        DailyMissionManager.Consume(AchievementCategoryType.Use_Special_Ability_Ballista, 1);

        List<BaseEnemy> enemies = BaseSingleton<GameControl>.Instance.CurrentEnemies;
        int shots = 0;
        for (int i = 0; i < enemies.Count; i++)
        {
            BaseEnemy enemy = enemies[i];
            if (!enemy.IsAlive || enemy.MarkAsDead)
            {
                continue;
            }
            enemy.MarkAsDead = true;
            Ballista ballista = ObjectPool.Spawn<Ballista>(BallistaPrefab, null, LaunchPoint.position, LaunchPoint.rotation);
            ballista.Reset(enemy, shots * DelayBetweenShots);
            shots++;
        }
    }
}
