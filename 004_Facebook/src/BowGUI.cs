/*
 * Shows one bow's sprite. While the player lacks the XP for the bow, the sprite is grayed out and
 * its level requirement is shown; otherwise it is in full color with the requirement hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class BowGUI : MonoBehaviour
{
    public Text LevelRequirement;

	public Text LevelRequirementText;

	public UIGrayscaleImage Image;

	public GameObject LevelImageObject;

	public void Setup(BowInfo info)
	{
		Image.sprite = info.SpriteRef.Sprite;
		
		if(info.HasEnoughXP)
		{
			Image.IsGray = false;
			LevelImageObject.gameObject.SetActive(false);
			LevelRequirement.gameObject.SetActive(false);
			LevelRequirementText.gameObject.SetActive(false);
		}
		else
		{
			Image.IsGray = true;
			LevelImageObject.gameObject.SetActive(true);
			LevelRequirement.gameObject.SetActive(true);
			LevelRequirement.text = info.LevelRequirementString;
			LevelRequirementText.gameObject.SetActive(true);
			// The same requirement string fills the localized "levelrequirement" format.
			LevelRequirementText.text = LanguageManager.GetFormat("levelrequirement", info.LevelRequirementString);
		}
	}
}
