/*
 * Shows one mission row and lets the player claim its reward. Setup stores the mission and finds
 * its MissionData by matching ID4 to the mission Type, which supplies the text and icon.
 * RefreshGUI then picks one of three states: in progress with value, target and reward; complete
 * but unclaimed with the claim button; or claimed with outline and tick. Claim updates the mission
 * and redraws the row.
 */
using System;
using RalroRo;
using RalroRo.Attributes;
using UnityEngine;
using UnityEngine.UI;

public class MissionElementGUI : BaseBehaviour
{
	public Text MissionText;

	public Image MissionImage;

	public Text MissionValue;

	public Text MissionReward;

	public GameObject MissionRewardSprite;

	[HierarchyResolve]
	public GameObject MissionOutline;

	[HierarchyResolve]
	public GameObject MissionClaimedTick;

	public Button MissionClaimButton;

	private Mission mission;

	/// <summary>
	/// MissionOutline and MissionClaimedTick are bound by HierarchyResolve, not here. The claim
	/// button is the first Button found under the row.
	/// </summary>
	public override void EditorSetup()
	{
		base.EditorSetup();
		MissionText = Array.Find(GetComponentsInChildren<Text>(true), (Text p) => p.name == "MissionText");
		MissionImage = Array.Find(GetComponentsInChildren<Image>(true), (Image p) => p.name == "MissionImage");
		MissionValue = Array.Find(GetComponentsInChildren<Text>(true), (Text p) => p.name == "MissionValue");
		MissionReward = Array.Find(GetComponentsInChildren<Text>(true), (Text p) => p.name == "MissionReward");
		MissionRewardSprite = Array.Find(GetComponentsInChildren<Transform>(true), (Transform p) => p.name == "MissionRewardSprite").gameObject;
		MissionClaimButton = GetComponentsInChildren<Button>(true)[0];
	}

	public void Setup(Mission missionParam)
	{
		mission = missionParam;
		MissionData missionData = null;
		// The loop never breaks, so the last matching entry wins. If nothing matches, missionData
		// stays null and the next line throws.
		for (int i = 0; i < ScriptableObjectBase<Missions>.Instance.MissionDatas.Count; i++)
		{
			if (ScriptableObjectBase<Missions>.Instance.MissionDatas[i].ID4 == mission.Type)
			{
				missionData = ScriptableObjectBase<Missions>.Instance.MissionDatas[i];
			}
		}
		// Description is a format string whose {0} receives the target. For example, "Kill {0}"
		// with 50 becomes "Kill 50".
		MissionText.text = string.Format(missionData.Description.Value, mission.CompletitionValue);
		MissionImage.sprite = missionData.SpriteRef.Sprite;
		RefreshGUI();
	}

	private void RefreshGUI()
	{
		if (mission.IsComplete)
		{
			MissionValue.gameObject.SetActive(false);
			if (mission.Claimed)
			{
				MissionClaimButton.gameObject.SetActive(false);
				MissionReward.gameObject.SetActive(false);
				MissionRewardSprite.SetActive(false);
				MissionOutline.SetActive(true);
				MissionClaimedTick.SetActive(true);
				return;
			}
			MissionClaimButton.gameObject.SetActive(true);
			MissionReward.gameObject.SetActive(true);
			MissionReward.text = mission.Reward.ToStringFast();
			MissionRewardSprite.SetActive(true);
			MissionOutline.SetActive(false);
			MissionClaimedTick.SetActive(false);
		}
		else
		{
			MissionOutline.SetActive(false);
			MissionClaimedTick.SetActive(false);
			MissionValue.gameObject.SetActive(true);
			MissionClaimButton.gameObject.SetActive(false);
			MissionReward.gameObject.SetActive(true);
			MissionRewardSprite.SetActive(true);
			// With 12 done out of 50 this shows "12/50".
			MissionValue.text = mission.CurrentValue + "/" + mission.CompletitionValue;
			MissionReward.text = mission.Reward.ToStringFast();
		}
	}

	/// <summary>
	/// The Claimed check makes a second tap do nothing, so the reward and fireworks fire once.
	/// </summary>
	public void Claim()
	{
		if (!mission.Claimed)
		{
			mission.Claim();
			GUIFireWork.PopRandom(2);
			RefreshGUI();
		}
	}
}
