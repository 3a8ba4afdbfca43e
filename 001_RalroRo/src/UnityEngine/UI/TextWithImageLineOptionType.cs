namespace UnityEngine.UI
{
    /// <summary>
    /// What a TextWithImageLineOption changes for the items after it in a TextWithImageLine.
    /// </summary>
    public enum TextWithImageLineOptionType
    {
        SetColor,
        BackToDefaultColor,
        MaxSize,
        FontSize,
        ImageSize
    }
}
