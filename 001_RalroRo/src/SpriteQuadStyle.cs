/*
 * Serializable style settings for a sprite quad: a name, colorization flags, a size scalar and a
 * vertical offset.
 */
using SpritePackerManagement;
using System;
using UnityEngine;

[Serializable]
public class SpriteQuadStyle
{
    public string StyleName;
    public bool ShouldRespectColorization;
    public bool ColorizeAlpha;
    public float SizeScalar;
    public float VerticalOffset;
}
