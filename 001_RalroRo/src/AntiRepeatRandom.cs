/*
 * Returns offset..offset+seed-1 in random order, each exactly once per seed calls, by swapping
 * each pick into the used front part.
 */
using Random = UnityEngine.Random;

public class AntiRepeatRandom
{
	private int[] values;
	private int index;

	public AntiRepeatRandom(int seed, int offset = 0)
	{
		values = new int[seed];
		for (int i = 0; i < seed; i++)
		{
			values[i] = i + offset;
		}
		index = 0;
	}

	public int Next()
	{
		int i = Random.Range(index, values.Length);
		int value = values[i];
		values.Swap(index, i);
		index++;
		if (index == values.Length)
		{
			index = 0;
		}
		return value;
	}
}
