/*
 * Tower ability that kills every enemy on the tower. Activate plays a sound and counts the use for
 * daily missions. If any enemy is climbing, it schedules OnTarAbility behind a condition;
 * otherwise it runs it at once. OnTarAbility restarts the visual, calls OnTarDeath with each
 * enemy's index, then empties the list.
 */
using System;
using UnityEngine;

public class Tar : TowerAbility
{
    private ActionManagment.JobCancellationToken OnTarAbilityToken;

    static Func<object, bool> IsClimbingFunc = (o) => GameControl.Instance.EnemiesOnTower.Any(p => p.CurrentAction == BaseEnemy.ActionEnum.Climbing);

    static Action<object> OnTarAbilityAction = (o) => { ((Tar)o).OnTarAbility(); };

    public GameObject TarEffect;

    public override void Activate()
    {
        base.Activate();
        AudioManagerGenerated.Assets_Resources_BundleResources_Internal_Audio_hot_tar_wav.Play();
        DailyMissionManager.Consume(AchievementCategoryType.Use_Special_Ability_Tar, 1);

        if (GameControl.Instance.EnemiesOnTower.Any(p => p.CurrentAction == BaseEnemy.ActionEnum.Climbing))
        {
            // IsClimbingFunc repeats the climbing test above as the condition for the delayed
            // call.
            OnTarAbilityToken = ActionManagment.ActionManager.CancelableAction(IsClimbingFunc, OnTarAbilityAction, this);
        }
        else
        {
            OnTarAbility();
        }
    }

    public void OnTarAbility()
    {
        GameControl.OnTarStart();

        // Turning the object off and on restarts its effect even if it is still active.
        TarEffect.SetActive(false);
        TarEffect.SetActive(true);

        for (int i = 0; i < GameControl.Instance.EnemiesOnTower.Count; i++)
        {
            GameControl.Instance.EnemiesOnTower[i].OnTarDeath(i);
        }

        // The list is cleared after the loop, because removing entries inside it would shift the
        // indexes passed to OnTarDeath.
        GameControl.Instance.EnemiesOnTower.Clear();
    }

    void OnDisable()
    {
        // Cancels a pending delayed tar so it cannot fire after the tower is disabled.
        OnTarAbilityToken.Cancel();
    }
}
