/*
 * Configures one mission type, keyed by an AchievementCategoryType ID, with text, icon and
 * RewardPer1.
 */
using System;
using RalroRo;
using UnityEngine;

[Serializable]
public class MissionData
{
	[ID4(BaseType = typeof(AchievementCategoryType))]
	public int ID4;

	public LanguageKey Description;

	public RalroRoSpriteRef SpriteRef;

	public float RewardPer1;
}
