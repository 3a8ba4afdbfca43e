/*
 * Fills one row of the achievement list from an Achievement. A completed row shows a tick, an
 * outline and a coloured icon; an open row shows progress, reward and a grey icon. EditorSetup
 * binds the child widgets by name and must run before Setup, which reads them. Parts are hidden by
 * scaling them to zero rather than by deactivating them. AchievementNotificationGUI reuses the
 * same widget fields.
 */
using System;
using RalroRo;
using UnityEngine;
using UnityEngine.UI;

public class AchievementElementGUI : ScrollRectElement, IEditorSetup
{
	public Text AchievementNameText;

	public Text AchievementDescriptionText;

	public UIGrayscaleImage AchievementImage;

	public Text AchievementValueText;

	public Text AchievementRewardText;

	public GameObject AchievementRewardSprite;

	public GameObject AchievementTickSprite;

	public GameObject AchievementOutline;

	/// <summary>
	/// Each lookup matches an exact child name, inactive children included. A missing Text or image
	/// leaves its field null, while a missing Transform throws at .gameObject.
	/// </summary>
	public void EditorSetup()
	{
		AchievementNameText = Array.Find(GetComponentsInChildren<Text>(true), (Text p) => p.name == "AchievementNameText");
		AchievementDescriptionText = Array.Find(GetComponentsInChildren<Text>(true), (Text p) => p.name == "AchievementDescriptionText");
		AchievementImage = Array.Find(GetComponentsInChildren<UIGrayscaleImage>(true), (UIGrayscaleImage p) => p.name == "AchievementImage");
		AchievementValueText = Array.Find(GetComponentsInChildren<Text>(true), (Text p) => p.name == "AchievementValueText");
		AchievementRewardText = Array.Find(GetComponentsInChildren<Text>(true), (Text p) => p.name == "AchievementRewardText");
		AchievementRewardSprite = Array.Find(GetComponentsInChildren<Transform>(true), (Transform p) => p.name == "AchievementRewardSprite").gameObject;
		AchievementTickSprite = Array.Find(GetComponentsInChildren<Transform>(true), (Transform p) => p.name == "AchievementTickSprite").gameObject;
		AchievementOutline = Array.Find(GetComponentsInChildren<Transform>(true), (Transform p) => p.name == "AchievementOutline").gameObject;
	}

	/// <summary>
	/// Returns (1,1,1) for true and (0,0,0) for false, which collapses a part while its GameObject
	/// stays active.
	/// </summary>
	public static Vector3 GetScale(bool isOn)
	{
		if (isOn)
		{
			return Vector3.one;
		}
		return Vector3.zero;
	}

	public void Setup(RalroRo.Achievement item)
	{
		bool completed = item.Completed;
		AchievementTickSprite.transform.localScale = GetScale(completed);
		AchievementRewardText.transform.localScale = GetScale(!completed);
		AchievementValueText.transform.localScale = GetScale(!completed);
		AchievementRewardSprite.transform.localScale = GetScale(!completed);
		AchievementOutline.transform.localScale = GetScale(completed);
		AchievementImage.sprite = item.Icon;
		AchievementImage.IsGray = !completed;
		AchievementNameText.text = item.Name.Value;
		AchievementDescriptionText.text = item.Description.Value;
		// A completed row keeps whatever value and reward text it had before, hidden only by zero
		// scale. For an open row, 3 done out of 10 reads "3/10".
		if (!completed)
		{
			AchievementValueText.text = item.CompletedCount + "/" + item.Value;
			AchievementRewardText.text = item.Reward.ToStringFast();
		}
	}
}
