using UnityEngine;

public static class ScreenResolutionHelper
{
    static float? screenWidth;
    static float? screenHeight;

    public static float BaseScreenWidth
    {
        get
        {
            // Cached on first read; later resolution changes are not seen. One hundredth of the
            // screen, so percentages are 0 to 100; 1920 px wide gives 19.2 per percent.
            if (screenWidth == null)
                screenWidth = (Screen.width / 100f);
            return screenWidth.Value;
        }
    }
    public static float BaseScreenHeight
    {
        get
        {
            if (screenHeight == null)
                screenHeight = (Screen.height / 100f);
            return screenHeight.Value;
        }
    }

    public static GUILayoutOption[] GetSize(float widthPercentage, float heightPercentage)
    {
        return new GUILayoutOption[] {
				GUILayout.Width(BaseScreenWidth *  widthPercentage),
				GUILayout.Height(BaseScreenHeight *  heightPercentage)
				};
    }

    public static GUILayoutOption GetHeight(float heightPercentage)
    {
        return GUILayout.Height(BaseScreenHeight * heightPercentage);
    }

    public static GUILayoutOption GetWidth(float widthPercentage)
    {
        return GUILayout.Width(BaseScreenWidth * widthPercentage);
    }
}
