/*
 * Holds shared tag constants and an effect-ID counter. It also opens the reward popup, which
 * weights each configured reward and picks one by those weights for RewardGUI.
 */
using RalroRo;
using RalroRo.Extensions;
using RalroRo.Helpers;
using System;
using UnityEngine;

public static class Common
{
    public const int TIME_ID_REWARD = 1;

    public const float RewardAnimationDuration = 1f;

    /// <summary>
    /// Each nonzero tag is a distinct power of two, so several tags can be combined in one int with
    /// bitwise OR.
    /// </summary>
    public const int TAG_NONE = 0;
    public const int TAG_GAME_CONTROL = 2;
    public const int TAG_ARROW = 4;
    public const int TAG_TUTORIAL = 8;
    public const int TAG_GAME_OVER = 16;
    public const int TAG_NOPE = 32;
    public const int TAG_ARROW_SPAWNER = 64;
    public static int GetNextEffectID
    {
        // EffectID starts at 0, so the first call returns 1 and each later call returns one more.
        get { return ++EffectID; }
    }

    static int EffectID;

    public static void RewardPopup(ChestTypeEnum type, Action onSuccess, Action onFailed)
    {
        var items = ProtoLoader<TinySettings>.Instance.RewardItems;
        var priorty = TinyData.Instance.ChestPriorty;

        var weights = ListPool<int>.Get();

        bool canUse = false;
        bool canUseOnAction = false;
        for (int i = 0; i < items.Count; i++)
        {
            canUse = items[i].CanUse(type);
            canUseOnAction = items[i].CanUseInAction();

            // A usable reward gets its stored priority, multiplied by 6 when it can also be used
            // in action; an unusable one gets 0. Example: priority 3 gives 18 or 3. priorty is
            // indexed by i, so it needs at least items.Count entries.
            weights.Add(canUse ? priorty[i] * (canUseOnAction ? 6 : 1) : 0);
        }

        string str = string.Empty;

        for (int i = 0; i < weights.Count; i++)
        {
            str = str + ProtoLoader<TinySettings>.Instance.RewardItems[i].RewardType + " " + weights[i] + Environment.NewLine;
        }

        Debug.Log(str);

        var index = weights.RandomIndexByWeight();

        ListPool<int>.Release(weights);

        var current = items[index];

        Debug.Log("Current reward: " + current.ToString());

        RewardGUI.Instance.Show(type, current, index, onSuccess, onFailed);
    }
}
