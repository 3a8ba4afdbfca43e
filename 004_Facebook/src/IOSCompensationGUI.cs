/*
 * A one-time gem compensation dialog that records its id as collected, saves, and plays a 150-gem
 * reward animation.
 */
using UnityEngine;
using RalroRo.Attributes;

[RalroRoSingleton(LoadFromPrefab = true,PrefabName = "GUI/IOSCompensationGUI")]
public class IOSCompensationGUI : CompensationGUIBase<IOSCompensationGUI> {
	public const int Amount = 150;
	
	public const int COMPENSATION_ID = 0;
	
	public override void OnCompensation () {
		base.OnCompensation();
		// Adding the id before saving keeps the collected state in the data that gets saved.
		TinyData.Instance.CompensationsCollected.Add(COMPENSATION_ID);
		TinyData.Save(false);
		RalroRoSingleton<MenuStatGUI>.Instance.ShowRewardAnimation(CurrencyType.Gem,Amount,false);
	}
}
