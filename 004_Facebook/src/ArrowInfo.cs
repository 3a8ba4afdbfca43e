/*
 * Serializable data record for one arrow kind: production timing and quantity, unlock level and XP
 * thresholds, trail colour, particle effect and damage settings, with small read-only helpers for
 * the level requirement and the player's XP check.
 */
using System;
using UnityEngine;

[Serializable]
public class ArrowInfo : Item
{
	public ArrowType Type;

	public ID4 ShootType;

	public ID4 ManufactureType;

	public float EffectDuration;

	public int ProductionDuration;

	public int ProductionQuantity;

	public int Day;

	public int LevelRequired;

	public int XPRequired;

	public Color LineColor;

	public string ParticleGUID;

	public string ParticlePath;

	public GameObject ParticleObject;

	public LanguageKey TutorialMessage;

	public float ParticleDamageTick;

	public int ParticleDamage;

	public int LevelRequirement
	{
		get
		{
			return LevelRequired;
		}
	}

	public string LevelRequirementString
	{
		get
		{
			// The stored level is zero-based and only the display adds one, so LevelRequired 0
			// shows as "1".
			return (LevelRequirement + 1).ToStringFast();
		}
	}

	public bool HasEnoughXP
	{
		get
		{
			return TinyData.Instance.XP >= XPRequired;
		}
	}
}
