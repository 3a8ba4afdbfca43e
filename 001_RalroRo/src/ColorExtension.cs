using System;
using UnityEngine;
public static class ColorExtension 
{
    /// <summary>
    /// Each setter and adder returns a new colour and leaves the caller's value unchanged, because
    /// Color is a struct passed by value.
    /// </summary>
    public static Color SetRed(this  Color c, float f)
    {
        return new Color(f, c.g, c.b, c.a);
    }

    public static Color SetGreen(this  Color c, float f)
    {
        return new Color(c.r, f, c.b, c.a);
    }
    public static Color SetBlue(this  Color c, float f)
    {
        return new Color(c.r, c.g, f, c.a);
    }

    public static Color32 SetAlpha32(this  Color32 c, byte f)
    {
        c.a = f;
        return c;
    }

    public static Color SetAlpha(this  Color c, float f)
    {

        c.a = f;
        return c;
    }

    /// <summary>
    /// The adders do not clamp, so the channels can leave the 0 to 1 range; ToHex clamps them again
    /// when it reads them.
    /// </summary>
    public static Color AddRed(this  Color c, float f)
    {
        return new Color(c.r + f, c.g, c.b, c.a);
    }

    public static Color AddGreen(this  Color c, float f)
    {
        return new Color(c.r, c.g + f, c.b, c.a);
    }
    public static Color AddBlue(this  Color c, float f)
    {
        return new Color(c.r, c.g, c.b + f, c.a);
    }

    public static Color FromArgb(int A, int R, int G, int B)
    {
       
        // The channels are in A, R, G, B order and each is divided by 255, so FromArgb(255, 255,
        // 128, 0) gives roughly (1, 0.502, 0, 1).
        return new Color((float)R / 255f, (float)G / 255f, (float)B / 255f, (float)A / 255f);
    }

    public static Color AddAlpha(this  Color c, float f)
    {
        return new Color(c.r, c.g, c.b, c.a + f);
    }

    /// <summary>
    /// Every call allocates a new Texture2D with width * height pixels, and the caller owns that
    /// texture.
    /// </summary>
    public static Texture CreateImage(this Color c, int width, int height)
    {
        Color[] colorArray = new Color[width * height];
        for (int index = 0; index < colorArray.Length; index++)
        {
            colorArray[index] = c;
        }
       
        Texture2D t = new Texture2D(width, height);
        t.SetPixels(colorArray);
        t.Apply();

        return t;
    }
    public static Color Random()
    {
        return new Color(UnityEngine.Random.Range(0.0f, 1.0f), UnityEngine.Random.Range(0.0f, 1.0f), UnityEngine.Random.Range(0.0f, 1.0f), 1f);
    }
    public static Color RandomWithAlpha()
    {
        return new Color(UnityEngine.Random.Range(0.0f, 1.0f), UnityEngine.Random.Range(0.0f, 1.0f), UnityEngine.Random.Range(0.0f, 1.0f), UnityEngine.Random.Range(0.0f, 1.0f));
    }

    public static string ToHex(this  Color c)
    {
        // ToHex writes only RGB with no alpha and truncates each channel, so 0.5 becomes 127,
        // written as "7F".
        return ((int)(Mathf.Clamp01(c.r) * 255.0f)).ToString("X2") + ((int)(Mathf.Clamp01(c.g) * 255.0f)).ToString("X2") + ((int)(Mathf.Clamp01(c.b) * 255.0f)).ToString("X2");
    }
}
