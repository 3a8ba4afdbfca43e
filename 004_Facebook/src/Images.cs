/*
 * Holds the shared image assets: shield colours, a grayscale material, portraits for each race,
 * currency icons and level sprite arrays for each race, with lookups that pick a sprite by race
 * setting.
 */
using UnityEngine;

[System.Serializable]
public class Images : ScriptableObjectBase<Images>
{
    public Color[] ShieldColor;

    public Material GrayscaleMaterial;

    public RalroRoSpriteRef ManImage;

    public RalroRoSpriteRef DwarfImage;

    public RalroRoSpriteRef ElfImage;

    public Sprite UIGold;

    public Sprite UIGem;

    public Sprite UIXP;

    public Sprite[] LevelImagesMan;


    public Sprite[] LevelImagesDwarf;

    public Sprite[] LevelImagesElf;

    /// <summary>
    /// Any setting outside 0 to 2 falls back to the Man portrait instead of returning null.
    /// </summary>
    public Sprite SelectedSettingDependentSprite
    {
        get
        {
            switch (TinyData.Instance.SelectedSetting)
            {
                case 0: return ManImage.Sprite;
                case 1: return DwarfImage.Sprite;
                case 2: return ElfImage.Sprite;
                default: return ManImage.Sprite;
            }
        }
    }

    /// <summary>
    /// Unknown settings return null, and index is not range-checked, so an index past the end of
    /// the array throws IndexOutOfRangeException.
    /// </summary>
    public Sprite GetSpriteForLevel(int setting, int index)
    {
        switch (setting)
        {
            case 0: return LevelImagesMan[index];
            case 1: return LevelImagesDwarf[index];
            case 2: return LevelImagesElf[index];
            default: return null;
        }
    }
}
