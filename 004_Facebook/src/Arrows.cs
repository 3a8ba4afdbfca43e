/*
 * Asset holding the list of arrow definitions, with static lookups by arrow type. GetCachedInfo
 * searches the list once per type and remembers the result in a dictionary; the typed accessors
 * below all go through it and read one field of the found entry.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Arrows : ScriptableObjectBase<Arrows>
{
	public List<ArrowInfo> ArrowInfos;

	private Dictionary<int, ArrowInfo> cache = new Dictionary<int, ArrowInfo>();

	public static ArrowInfo GetCachedInfo(ArrowType type)
	{
		return GetCachedInfo((int)type);
	}

	public static ArrowInfo GetCachedInfo(int type)
	{
		ArrowInfo value = null;
		if (!ScriptableObjectBase<Arrows>.Instance.cache.TryGetValue(type, out value))
		{
			// List.Find returns null when no entry matches, and that null is cached too, so a
			// missing type stays null on later calls and the accessors below would throw on it.
			value = ScriptableObjectBase<Arrows>.Instance.ArrowInfos.Find((ArrowInfo p) => (int)p.Type == type);
			ScriptableObjectBase<Arrows>.Instance.cache.Add(type, value);
		}
		return value;
	}

	public static Sprite ImageFromType(ArrowType type)
	{
		return GetCachedInfo(type).SpriteRef.Sprite;
	}

	public static GameObject ParticlePathFromType(ArrowType type)
	{
		return GetCachedInfo(type).ParticleObject;
	}

	public static float ParticleDelayFromType(ArrowType type)
	{
		return GetCachedInfo(type).EffectDuration;
	}

	public static Color ColorFromType(ArrowType type)
	{
		return GetCachedInfo(type).LineColor;
	}

	public static int ProductionDurationFromType(ArrowType type)
	{
		return GetCachedInfo(type).ProductionDuration;
	}
}
