/*
 * Arrow stock tracking for play: the current count, how many were used, and thresholds that decide
 * when a refill reward may be offered.
 */
using ActionManagment;
using UnityEngine;

public class GameArrow : SpecialArrow
{
	private int currentQuantity;

	public int CurrentQuantity
	{
		get
		{
			return currentQuantity;
		}
		set
		{
			// While arrow decrease is disabled, every assignment is ignored, including ones that
			// raise the count.
			if (!BaseSingleton<GameControl>.Instance.DisableArrowDecrease)
			{
				currentQuantity = value;
			}
		}
	}

	public int UsedAmount
	{
		get
		{
			return Quantity - CurrentQuantity;
		}
	}

	public bool IsInDangerZone
	{
		get
		{
			// Danger means fewer than 15% of the bow's maximum; with a maximum of 20 the threshold
			// is 3, so 2 arrows or fewer qualify.
			return (float)MaxQuantityByCurrentBow * 0.15f > (float)currentQuantity;
		}
	}

	public bool CanShowRewardToRefill
	{
		get
		{
			return IsInDangerZone || (currentQuantity <= 1);
		}
	}
}
