/*
 * Shows how many enemies remain as FormatString filled with the current count and the maximum;
 * every EnemyCounter assignment refreshes the text.
 */
using RalroRo.Attributes;
using UnityEngine;
using UnityEngine.UI;

public class EnemiesGUI : RalroRoSingleton<EnemiesGUI>
{
	private int maxEnemy;

	private int enemyCounter;

	public GameObject Icon;

	public Text CounterText;

	public string FormatString;

	public int EnemyCounter
	{
		get
		{
			return this.enemyCounter;
		}
		set
		{
			this.enemyCounter = value;
			this.UpdateGUI();
		}
	}

	public void UpdateGUI()
	{
		this.CounterText.text = string.Format(FormatString, EnemyCounter, maxEnemy);
	}

	public static void Init(int enemyCount)
	{
        RalroRoSingleton<EnemiesGUI>.Instance.Icon.SetActive(true);
        // The maximum is set before the counter, so the first refresh shows both arguments equal.
        RalroRoSingleton<EnemiesGUI>.Instance.maxEnemy = enemyCount;
        RalroRoSingleton<EnemiesGUI>.Instance.EnemyCounter = enemyCount;
	}
}
