/*
 * Static helpers over UnityEngine.Random for percent rolls, coin flips, a random sign, a pick from
 * two float ranges, and integer ranges that skip chosen values.
 */
using UnityEngine;
using System.Collections.Generic;
using Random = UnityEngine.Random;

public class RandomExtension
{
	public static bool Percentage(float percentage)
	{
		return Random.Range(0f, 100f) < percentage;
	}

	public static bool Boolean
	{
		get { return Random.value > 0.5f; }
	}

	public static int Sign
	{
		get { return Random.value > 0.5f ? 1 : -1; }
	}

	/// <summary>
	/// Picks from [min,minceil] or [maxfloor,max] with equal odds. If one range is inverted, the
	/// other is used. If both are inverted, it logs an error and returns 0.
	/// </summary>
	public static float Union(float min, float minceil, float maxfloor, float max)
	{
		bool firstok = min <= minceil;
		bool secondok = maxfloor <= max;

		if (!firstok && !secondok)
		{
			Debug.LogError("Invalid ranges");
			return 0;
		}

		if (firstok && secondok == false)
			return Random.Range(min, minceil);

		if (firstok == false)
			return Random.Range(maxfloor, max);

		bool fromfirst = Random.Range(0, 100) < 50;

		return fromfirst ? Random.Range(min, minceil) : Random.Range(maxfloor, max);
	}

	/// <summary>
	/// Expects excludedNumber in [min,max). For example, (0,5,0) draws from 1..4 and (0,5,4) draws
	/// from 0..3. Otherwise each side gets half the odds, whatever its size.
	/// </summary>
	public static int Exclude(int min, int max, int excludedNumber)
	{
		if (min == excludedNumber)
		{
			return Random.Range(excludedNumber + 1, max);
		}
		else if (max == excludedNumber + 1)
		{
			return Random.Range(min, excludedNumber);
		}
		else
		{
			return Boolean ? Random.Range(min, excludedNumber) : Random.Range(excludedNumber + 1, max);
		}
	}

	/// <summary>
	/// Redraws until the result is not in the list, so the list must leave at least one value in
	/// [min,max).
	/// </summary>
	public static int Exclude(int min, int max, List<int> excludedNumbers)
	{
		int res;

		do
		{
			res = Random.Range(min, max);
		}
		while (excludedNumbers.Contains(res));

		return res;
	}

	public static int Range(int min, int max)
	{
		return Random.Range(min, max);
	}

	public static float Range(float min, float max)
	{
		//including both borders
		return Random.Range(min, max);
	}
}
