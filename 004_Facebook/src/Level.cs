/*
 * Describes one level as serializable data: a generator pattern, two tutorial values, and a finish
 * reward plus star rewards. The two reward properties build a fresh LevelReward on every read by
 * calling Collect on each source reward. Enemy rewards come from multiplying each enemy type's
 * reward by how often the pattern spawns that type.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable, DeepClone]
public class Level
{
    public LevelGeneratorPattern Pattern;
    [TutorialElement]
    public int PreTutorial;
    [TutorialElement]
    public int PostTutorial;
    public LevelReward FinishReward;
    public List<LevelReward> StarRewards = new List<LevelReward>();

    public LevelReward EnemyReward
    {
        get
        {
            LevelReward enemyReward = new LevelReward();
            // add enemies reward
            for (int i = 0, iMax = Pattern.EnemiesDistribution.Count; i < iMax; i++)
            {
                EnemyInfo ei = ScriptableObjectBase<Enemies>.Instance.EnemyInfos[i];
                for (int j = 0; j < Pattern.EnemiesDistribution[i]; j++)
                {
                    ei.Reward.Collect(enemyReward);
                }
            }
            return enemyReward;
        }
    }
    public LevelReward AllRewards
    {
        get
        {
            LevelReward allRewards = new LevelReward();
            // Needs a non-null FinishReward and at least three StarRewards; entries past index 2
            // are ignored.
            EnemyReward.Collect(allRewards);
            FinishReward.Collect(allRewards);
            StarRewards[0].Collect(allRewards);
            StarRewards[1].Collect(allRewards);
            StarRewards[2].Collect(allRewards);
            return allRewards;
        }
    }
}
