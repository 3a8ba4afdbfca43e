/*
 * The XP table behind the player's level: RequiredXPForLevel[i] is the XP that level i (shown as
 * i + 1) takes, and TotalXPForLevel[i] the XP at which it is complete, the sum of the required XP
 * of levels 0 to i. TinyData.LevelForXP finds the first level whose total exceeds the player's XP.
 * Loaded from Resources like the other settings assets; the defaults below stand when none exists.
 */
using System;
using System.Collections.Generic;

public class ExperienceSettings : ScriptableObjectBase<ExperienceSettings>
{
    public int[] RequiredXPForLevel =
    {
         100,  200,  300,  400,  500,  600,  700,  800,  900, 1000,
        1100, 1200, 1300, 1400, 1500, 1600, 1700, 1800, 1900, 2000,
        2100, 2200, 2300, 2400, 2500, 2600, 2700, 2800, 2900, 3000,
        3100, 3200, 3300, 3400, 3500, 3600, 3700, 3800, 3900, 4000,
        4100, 4200, 4300, 4400, 4500, 4600, 4700, 4800, 4900, 5000,
    };

    [NonSerialized]
    private List<int> totalXPForLevel;

    public List<int> TotalXPForLevel
    {
        get
        {
            if (totalXPForLevel == null)
            {
                totalXPForLevel = new List<int>(RequiredXPForLevel.Length);
                int total = 0;
                for (int i = 0; i < RequiredXPForLevel.Length; i++)
                {
                    total += RequiredXPForLevel[i];
                    totalXPForLevel.Add(total);
                }
            }
            return totalXPForLevel;
        }
    }
}
