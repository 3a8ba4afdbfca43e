namespace UnityEngine.UI
{
    /// <summary>
    /// A setting mixed into the arguments of TextWithImage.AddLine; it draws nothing and changes how
    /// the items after it are drawn. param holds the option's value (Color, Vector2 or int).
    /// </summary>
    public class TextWithImageLineOption
    {
        public TextWithImageLineOptionType OptionType;
        public object param;

        public static TextWithImageLineOption SetFontSize(int fontSize)
        {
            return new TextWithImageLineOption
            {
                OptionType = TextWithImageLineOptionType.FontSize,
                param = fontSize
            };
        }
    }
}
