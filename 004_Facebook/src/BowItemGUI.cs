/*
 * One cell in the smith's bow list. Setup binds it to a bow index, and Refresh redraws it from the
 * player's saved Bow entry and its BowInfo. Selecting the cell marks a newly unlocked bow as seen
 * and asks SmithGUI to redraw every cell. The equip button makes this bow the only equipped one in
 * its five-bow group and clears arrow slots the bow does not have. Setup must be called before the
 * other members, because they all read the cached bow.
 */
using RalroRo.Attributes;
using UnityEngine;
using UnityEngine.UI;

public class BowItemGUI : MonoBehaviour, IEditorSetup
{
    int currentSetting { get { return currentBowIndex / 5; } }
    public Image Frame;
    public GameObject LockImage;
    public UIGrayscaleImage BowImage;
    public GameObject EquipPanel;
    public GameObject PricePanel;
    public Text PriceText;
    public GameObject Tick;    
    
    int currentBowIndex;
    Bow currentBow;
    BowInfo currentBowInfo;
    public GameObject GreenIcon;

    /// <summary>
    /// Wires the references by searching children, including inactive ones, for the named objects.
    /// </summary>
    public void EditorSetup()
    {
        Frame = GetComponent<Image>();
        LockImage = GetComponentsInChildren<Transform>(true).Find(p => p.name == "LockImage", 0).gameObject;
        BowImage = GetComponentsInChildren<UIGrayscaleImage>(true).Find(p => p.name == "BowImage", 0);
        PriceText = GetComponentsInChildren<Text>(true).Find(p => p.name == "PriceText", 0);
        Tick = GetComponentsInChildren<Transform>(true).Find(p => p.name == "Tick", 0).gameObject;
        EquipPanel = GetComponentsInChildren<Transform>(true).Find(p => p.name == "EquipPanel", 0).gameObject;
        PricePanel = GetComponentsInChildren<Transform>(true).Find(p => p.name == "PricePanel", 0).gameObject;
        GreenIcon = GetComponentsInChildren<Transform>(true).Find(p => p.name.Contains("SideGreen"), 0).gameObject;
    }

    public void Setup(int bowIndex)
    {
        currentBowIndex = bowIndex;

        currentBow = TinyData.Instance.BowList[bowIndex];

        currentBowInfo = Bows.Instance.BowInfos[bowIndex];

        BowImage.sprite = currentBowInfo.SpriteRef.Sprite;
    }

    public void OnSelect()
    {
        // A bow can be marked seen only once the player has enough XP for it, and marking it seen
        // hides its green icon in Refresh.
        if (currentBowInfo.HasEnoughXP && !currentBow.Seen)
        {
            currentBow.Seen = true;
            TinyData.Save();
        }

        SmithGUI.Instance.SelectedBow = currentBowIndex;
        SmithGUI.Instance.RefreshBowsGUI();
    }

    public void OnEquipButton()
    {
        for (int i = currentSetting * 5; i < (currentSetting + 1) * 5; i++)
        {
            TinyData.Instance.BowList[i].Equipped = i == currentBowIndex;
        }
		
		// Clears arrow selections for slots this bow lacks by setting them to -1. SlotCount 1
		// clears slot 1 only, and SlotCount 0 clears both.
		if(currentBowInfo.SlotCount < 2)
			TinyData.Instance.SelectedArrows[1] = -1;
		if(currentBowInfo.SlotCount < 1)
			TinyData.Instance.SelectedArrows[0] = -1;
		
        TinyData.Save();
        SmithGUI.Instance.RefreshBowsGUI();

        MainMenuAnimationController.Instance.RefreshBows();
    }

	public bool IsOn
	{
		get;
		set;
	}

    public void Refresh()
    {
        BowImage.IsGray = !currentBow.Bought;
        Frame.enabled = currentBowIndex == SmithGUI.Instance.SelectedBow;
        LockImage.SetActive(!currentBow.Bought);
        EquipPanel.SetActive(currentBow.Bought);
        PricePanel.SetActive(!currentBow.Bought);
        // The green icon marks bows that are unlocked by XP but not yet selected.
        GreenIcon.SetActive(currentBowInfo.HasEnoughXP && !currentBow.Seen);
        
        if (currentBow.Bought)
        {
            Tick.SetActive(currentBow.Equipped);
        }
        else
        {
			PriceText.text = currentBowInfo.PriceInt.ToStringFast();
        }
    }
}
