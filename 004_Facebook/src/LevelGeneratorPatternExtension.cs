/*
 * Copies LevelGeneratorPattern objects so the copy shares no arrays or lists with the source.
 * Three extension methods run the same copy sequence: one returns a new pattern, one overwrites an
 * existing target, and one builds a chosen subtype T. PathDistribution goes into a fresh or reused
 * int array, EnemiesDistribution into a new list, and the other members are assigned directly.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using protobuf = global::ProtoBuf;

public static class LevelGeneratorPatternExtension
{
/// <summary>
/// Returns a new LevelGeneratorPattern and only reads from; a null source throws
/// NullReferenceException at the first member read.
/// </summary>
public static LevelGeneratorPattern DeepClone(this LevelGeneratorPattern from)
{
	LevelGeneratorPattern to = new LevelGeneratorPattern();
	to.Name = from.Name;
	to.GUID = from.GUID;
	if(from.PathDistribution == null)
	{
		to.PathDistribution = null;
	}
	else if(from.PathDistribution.Length == 0)
	{
		to.PathDistribution = new int[0];
	}
	else
	{	int count = from.PathDistribution.Length;
		// The existing array is kept only when its length equals the source length. Here it is
		// whatever the constructor set, so a constructor-allocated array of matching length is
		// reused.
		if(to.PathDistribution == null || to.PathDistribution.Length != count)
		{
			to.PathDistribution = new int[count];
		}
		// Both branches give the same contents: a length of 4 takes the loop, a length of 40 takes
		// Array.Copy.
		if(count < 36)
		{
			for(int i = 0; i < count; i++)
			{
				to.PathDistribution[i] = from.PathDistribution[i];
			}
		}
		else
		{
			Array.Copy(from.PathDistribution, to.PathDistribution, count);
		}
	}
	if(from.EnemiesDistribution == null)
	{
		to.EnemiesDistribution = null;
	}
	else
	{
		// The list constructor copies the int values, so later edits to either list do not reach
		// the other.
		to.EnemiesDistribution = new List<int>(from.EnemiesDistribution);
	}
	to.FirstEnemy = from.FirstEnemy;
	to.LastEnemy = from.LastEnemy;
	to.SimultaniousEnemiesOnScreen = from.SimultaniousEnemiesOnScreen;
	to.MinDelay = from.MinDelay;
	to.MaxDelay = from.MaxDelay;
	return to;
}

/// <summary>
/// Overwrites every member of to. A target PathDistribution of equal length is filled in place;
/// otherwise it is replaced.
/// </summary>
public static void DeepClone(this LevelGeneratorPattern from, LevelGeneratorPattern to)
{
	to.Name = from.Name;
	to.GUID = from.GUID;
	if(from.PathDistribution == null)
	{
		to.PathDistribution = null;
	}
	else if(from.PathDistribution.Length == 0)
	{
		to.PathDistribution = new int[0];
	}
	else
	{	int count = from.PathDistribution.Length;
		if(to.PathDistribution == null || to.PathDistribution.Length != count)
		{
			to.PathDistribution = new int[count];
		}
		if(count < 36)
		{
			for(int i = 0; i < count; i++)
			{
				to.PathDistribution[i] = from.PathDistribution[i];
			}
		}
		else
		{
			Array.Copy(from.PathDistribution, to.PathDistribution, count);
		}
	}
	if(from.EnemiesDistribution == null)
	{
		to.EnemiesDistribution = null;
	}
	else
	{
		to.EnemiesDistribution = new List<int>(from.EnemiesDistribution);
	}
	to.FirstEnemy = from.FirstEnemy;
	to.LastEnemy = from.LastEnemy;
	to.SimultaniousEnemiesOnScreen = from.SimultaniousEnemiesOnScreen;
	to.MinDelay = from.MinDelay;
	to.MaxDelay = from.MaxDelay;
}

/// <summary>
/// Creates a T and fills only the members declared on LevelGeneratorPattern, so members added by T
/// keep the values T's constructor gives them.
/// </summary>
public static T Cast<T>(this LevelGeneratorPattern from) where T : LevelGeneratorPattern, new()
{
	T to = new T();
	to.Name = from.Name;
	to.GUID = from.GUID;
	if(from.PathDistribution == null)
	{
		to.PathDistribution = null;
	}
	else if(from.PathDistribution.Length == 0)
	{
		to.PathDistribution = new int[0];
	}
	else
	{	int count = from.PathDistribution.Length;
		if(to.PathDistribution == null || to.PathDistribution.Length != count)
		{
			to.PathDistribution = new int[count];
		}
		if(count < 36)
		{
			for(int i = 0; i < count; i++)
			{
				to.PathDistribution[i] = from.PathDistribution[i];
			}
		}
		else
		{
			Array.Copy(from.PathDistribution, to.PathDistribution, count);
		}
	}
	if(from.EnemiesDistribution == null)
	{
		to.EnemiesDistribution = null;
	}
	else
	{
		to.EnemiesDistribution = new List<int>(from.EnemiesDistribution);
	}
	to.FirstEnemy = from.FirstEnemy;
	to.LastEnemy = from.LastEnemy;
	to.SimultaniousEnemiesOnScreen = from.SimultaniousEnemiesOnScreen;
	to.MinDelay = from.MinDelay;
	to.MaxDelay = from.MaxDelay;
	return to;
}
} // LevelGeneratorPatternExtension
