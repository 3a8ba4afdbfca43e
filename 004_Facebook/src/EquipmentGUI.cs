/*
 * Picks a special arrow for the slot stored in the static SelectedSlot. Each successful show
 * rebuilds the slot list, and choosing an item writes its index into TinyData.SelectedArrows,
 * saves, hides the picker and runs hideAction.
 */
using RalroRo.Attributes;
using System;
using UnityEngine;
using UnityEngine.UI;

[RalroRoSingleton(LoadFromPrefab = true, PrefabName ="GUI/EquipmentGUI")]
public class EquipmentGUI : FadeableGUI<EquipmentGUI>
{
    public static int SelectedSlot;

    public Text InfoText;

    public EquipmentSlotItemGUI[] SlotItems;

    protected override int Layer
    {
        get
        {
            return 75;
        }
    }

    protected override bool show(Action onHide = null)
    {
        var now = base.show(onHide);
        if (now) {
            this.Recalculate();
        }
        
        return now;
    }

    private void Recalculate()
    {
        int targetItem = 0;
        // Starts at index 1, so arrow 0 is never offered; SlotItems needs one entry per qualifying
        // arrow or the indexing runs past its end.
        for (int i = 1; i < TinyData.Instance.Arrows.Count; i++)
        {
            if (TinyData.Instance.Arrows[i].IsEnabled &&
                TinyData.Instance.Arrows[i].Quantity > 0 &&
                TinyData.Instance.Arrows[i].RemainingQuantityAfterEquip > 0)
            {
                SlotItems[targetItem].Setup(TinyData.Instance.Arrows[i], i, this.SelectItem);
                targetItem++;
            }
        }

        // Leftover slots are hidden, so items filled on an earlier show do not linger.
        for (int i = targetItem; i < this.SlotItems.Length; i++)
            SlotItems[i].gameObject.SetActive(false);

        // The message switches to "equip_empty" when no arrow qualified.
        this.InfoText.text = LanguageManager.Get(targetItem == 0 ? "equip_empty" : "equip_pick");
    }

    public void SelectItem(int index)
    {
        TinyData.Instance.SelectedArrows[EquipmentGUI.SelectedSlot] = index;
        TinyData.Save(false);
        this.Hide();
    }

    public void Hide()
    {
        IsActive = false;
        this.cachedGameObject.SetActive(false);
        if (this.hideAction != null)
            this.hideAction();
    }
}
