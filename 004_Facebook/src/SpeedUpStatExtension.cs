/*
 * Deep-copies SpeedUpStat. Price and SessionID are assigned directly, and SpeedUpArrows is rebuilt
 * with each non-null ArrowItemStat cloned through ArrowItemStatExtension, while null entries stay
 * null. The three methods return a new copy, overwrite an existing target, or build a subtype T.
 */
using System.Collections.Generic;
using protobuf = global::ProtoBuf;

public static class SpeedUpStatExtension
{
public static SpeedUpStat DeepClone(this SpeedUpStat from)
{
	SpeedUpStat to = new SpeedUpStat();
	to.Price = from.Price;
	if(from.SpeedUpArrows == null)
	{
		to.SpeedUpArrows = null;
	}
	else
	{
		int count = from.SpeedUpArrows.Count;
		to.SpeedUpArrows = new List<ArrowItemStat>(count);
		for(int i = 0; i < count; i++)
		{
			to.SpeedUpArrows.Add(from.SpeedUpArrows[i] == null ? null : ArrowItemStatExtension.DeepClone(from.SpeedUpArrows[i]));
		}
	}
	to.SessionID = from.SessionID;
	return to;
}

/// <summary>
/// Overwrites the target's members, giving it a new SpeedUpArrows list rather than editing its old
/// one.
/// </summary>
public static void DeepClone(this SpeedUpStat from, SpeedUpStat to)
{
	to.Price = from.Price;
	if(from.SpeedUpArrows == null)
	{
		to.SpeedUpArrows = null;
	}
	else
	{
		int count = from.SpeedUpArrows.Count;
		to.SpeedUpArrows = new List<ArrowItemStat>(count);
		for(int i = 0; i < count; i++)
		{
			to.SpeedUpArrows.Add(from.SpeedUpArrows[i] == null ? null : ArrowItemStatExtension.DeepClone(from.SpeedUpArrows[i]));
		}
	}
	to.SessionID = from.SessionID;
}

/// <summary>
/// Members declared only on T are not touched and keep T's constructor values.
/// </summary>
public static T Cast<T>(this SpeedUpStat from) where T : SpeedUpStat, new()
{
	T to = new T();
	to.Price = from.Price;
	if(from.SpeedUpArrows == null)
	{
		to.SpeedUpArrows = null;
	}
	else
	{
		int count = from.SpeedUpArrows.Count;
		to.SpeedUpArrows = new List<ArrowItemStat>(count);
		for(int i = 0; i < count; i++)
		{
			to.SpeedUpArrows.Add(from.SpeedUpArrows[i] == null ? null : ArrowItemStatExtension.DeepClone(from.SpeedUpArrows[i]));
		}
	}
	to.SessionID = from.SessionID;
	return to;
}
} // SpeedUpStatExtension
