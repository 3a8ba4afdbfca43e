/*
 * Asset holding the list of levels. It maps a setting index to a scene name and returns the level
 * chosen by TinyData.SelectedLevel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class LevelSettings : ScriptableObjectBase<LevelSettings>
{
    public const int MaxSetting = 3;
    public const int LevelPerSetting = 24;

    public List<Level> Levels = new List<Level> ();

    public static string GetSceneNameFromSetting(int levelSettingType)
    {
        switch(levelSettingType)
        {
            case 0:
                return "Level1";
            case 1:
                return "Level2";
            case 2:
                return "Level3";
        }
        // Any index other than 0 to 2 falls back to "Level1".
        return "Level1";
    }

    /// <summary>
    /// Throws if SelectedLevel lies outside the Levels list.
    /// </summary>
    public static Level GetCurrentLevel { get { return ScriptableObjectBase<LevelSettings>.Instance.Levels[TinyData.Instance.SelectedLevel]; }}
}
