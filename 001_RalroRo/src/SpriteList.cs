/*
 * Serializable list of sprites built on BaseEnumList<Sprite>.
 */
using System;
using UnityEngine;

[Serializable]
public class SpriteList : BaseEnumList<Sprite>
{
}
