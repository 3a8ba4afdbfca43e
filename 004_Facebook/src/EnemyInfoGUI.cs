/*
 * Number badge whose CurrentNumber setter updates the text and deactivates the badge when the
 * number reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyInfoGUI : RalroRoBehaviour
{
	public Image CircleImage;

	public Text CircleText;

	private int currentNumber;

	public int CurrentNumber
	{
		get
		{
			return this.currentNumber;
		}
		set
		{
			this.currentNumber = value;
			this.CircleText.text = this.currentNumber.ToStringFast();
			if (this.currentNumber == 0)
			{
				this.cachedGameObject.SetActive(false);
			}
		}
	}
}
