/*
 * Bundle object holding the sprite array that atlases and their elements index into.
 */
using UnityEngine;

public class SpritePackerAtlasBehaviour : RalroRoBundleMonoObject
{
    public Sprite[] Sprites;
}
