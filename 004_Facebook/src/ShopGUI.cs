/*
 * Shop window with a gold panel and a gem panel that share the same six item slots. The gold panel
 * fills them from ItemSettings items 0 to 5, and the gem panel from items 6 to 11. Switching while
 * the shop is open stores the other panel's id in RestorePanel, sets fadeAction to the target
 * panel's show method and hides. When a panel then opens with RestorePanel set, it stores the
 * previous panel's show method in fadeAction and clears RestorePanel.
 */
using UnityEngine;
using UnityEngine.UI;

[RalroRo.Attributes.RalroRoSingleton(LoadFromPrefab = true, PrefabName = "GUI/ShopGUI")]
public class ShopGUI : FadeableGUI<ShopGUI>
{
    const int ID_NOTHING = 0;
    const int ID_GOLD = 1;
    const int ID_GEM = 2;
    const int ID_SURPRISE = 3;

    public ShopItemGUI[] Items;

    public Text LabelText;

	internal int RestorePanel;
	internal int CurrentPanel;

    public Image FlagLeft, FlagRight;
	[HierarchyResolve(FilterType = HierarchyFilterTypeEnum.Contains, Pattern = "ItemRemove")] public GameObject[] RemoveAds;

    protected override int Layer { get { return 100; } }

	[ContextMenu("AssignItems")]
	public void AssignItems()
	{
		// Fills Items and Herps from the children, including inactive ones. It is run from the
		// inspector's context menu.
		Items = GetComponentsInChildren<ShopItemGUI>(true);
		Herps = GetComponentsInChildren<HerpElement>(true);
	}

	public static void ShowGold()
    {
		if (ShopGUI.Instance.IsActive)
		{
			// Asking for the panel that is already showing does nothing.
			if (ShopGUI.Instance.CurrentPanel != ID_GOLD)
            {
				SwitchToGold();
			}
		}
		else
		{
            ShopGUI.Show();
            // Cleared before the RestorePanel check, so a fade action left by an earlier switch
            // does not carry over.
            ShopGUI.Instance.fadeAction = null;
            ShopGUI.Instance.CurrentPanel = ID_GOLD;
            // Remove-ads items are always hidden on the gold panel; on the gem panel they show
            // only while ads are not disabled.
            foreach (var item in ShopGUI.Instance.RemoveAds)
            {
				item.SetActive(false);
			}

			ShopGUI.Instance.LabelText.text = LanguageManager.Get("gold");
            ShopGUI.Instance.FlagLeft.color = ItemSettings.Instance.GoldFlag;
            ShopGUI.Instance.FlagRight.color = ItemSettings.Instance.GoldFlag;

            for (int i = 0; i < 6; i++)
            {
                ShopGUI.Instance.Items[i].Setup(ItemSettings.Instance.Items[i]);
            }

            if (ShopGUI.Instance.RestorePanel > 0)
            {
                ShopGUI.Instance.fadeAction = ShowGem;
				ShopGUI.Instance.RestorePanel = 0;
			}
        }
    }
    public static void ShowGem()
    {
		if (ShopGUI.Instance.IsActive)
		{
			if (ShopGUI.Instance.CurrentPanel != ID_GEM)
			{
				SwitchToGem();
			}
		}
		else
		{
            ShopGUI.Show();
            ShopGUI.Instance.fadeAction = null;

            ShopGUI.Instance.CurrentPanel = ID_GEM;

            foreach (var item in ShopGUI.Instance.RemoveAds)
            {
                item.SetActive(!TinyData.Instance.AdDisabled);
            }

            ShopGUI.Instance.LabelText.text = LanguageManager.Get("gem");
            ShopGUI.Instance.FlagLeft.color = ItemSettings.Instance.GemFlag;
            ShopGUI.Instance.FlagRight.color = ItemSettings.Instance.GemFlag;

            for (int i = 6; i < 12; i++)
            {
                ShopGUI.Instance.Items[i - 6].Setup(ItemSettings.Instance.Items[i]);
            }

            if (ShopGUI.Instance.RestorePanel > 0)
            {
                ShopGUI.Instance.fadeAction = ShowGold;
                ShopGUI.Instance.RestorePanel = 0;
            }
        }
    }

	public static void SwitchToGem()
	{
		ShopGUI.Instance.RestorePanel = ID_GOLD;
		ShopGUI.Instance.fadeAction = ShowGem;
		ShopGUI.Instance.Hide();
	}

	public static void SwitchToGold()
	{
		ShopGUI.Instance.RestorePanel = ID_GEM;
		ShopGUI.Instance.fadeAction = ShowGold;
		ShopGUI.Instance.Hide();
	}

	public void Hide()
    { hide(); }
}
