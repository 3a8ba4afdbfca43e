/*
 * Serializable pair of a name and the sprite stored under it.
 */
using System;
using UnityEngine;

[Serializable]
public class SpriteEntry
{
    public string name;
    public Sprite sprite;
}
