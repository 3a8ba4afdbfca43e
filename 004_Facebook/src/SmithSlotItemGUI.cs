/*
 * One arrow slot of the smith panel, redrawn by Setup from SmithGUI.Recalculate. A normal-arrow
 * slot shows the first arrow type's current and maximum quantity for the current bow. A special
 * slot shows the arrow stored in TinyData.Instance.SelectedArrows at SlotIndex, where -1 means
 * empty, and a click opens equipment for an empty slot or unequips a filled one.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SmithSlotItemGUI : UIBehaviour, IPointerClickHandler
{
    public bool IsNormalArrow;
    public int SlotIndex;

    public Image ItemImage;
    public Text CurrentQuantityText;
    public Text MaxQuantityText;
    public GameObject Slot;
    public GameObject Empty;
    public GameObject[] HiddenIfEmpty;

    protected override void OnCanvasGroupChanged()
    {
        base.enabled = transform.IsCanvasGroupInteractable();
    }

    protected override void OnEnable()
    {
        OnCanvasGroupChanged();
    }

    private bool IsEmpty
    {
        get
        {
            return TinyData.Instance.SelectedArrows[SlotIndex] == -1;
        }
    }

    public void Setup()
    {
        if (IsNormalArrow)
        {
            CurrentQuantityText.text = TinyData.Instance.Arrows[0].CurrentQuantityByCurrentBow.ToStringFast();
            MaxQuantityText.text = TinyData.Instance.Arrows[0].MaxQuantityByCurrentBow.ToStringFast();
        }
        else
        {
            // The slot is shown only when the current bow has enough slots: SlotCount 1 shows slot
            // 0 and hides slot 1.
            Slot.SetActive(Bows.CurrentSettingBow.SlotCount >= SlotIndex + 1);
            Empty.SetActive(IsEmpty);
            MaxQuantityText.text = Bows.CurrentSettingBow.SpecialArrowQuantity.ToStringFast();
            for (int j = 0; j < HiddenIfEmpty.Length; j++)
            {
                HiddenIfEmpty[j].SetActive(!IsEmpty);
            }
            if (!IsEmpty)
            {
                var current = TinyData.Instance.Arrows[TinyData.Instance.SelectedArrows[SlotIndex]];
                ItemImage.color = ItemImage.color.SetAlpha(1.0f);
                ItemImage.sprite = current.ImageSprite;
                // When both slots hold the same special arrow, slot 0 shows at most the bow's
                // maximum, and the other slot shows its own figure, never below 0.
                if (TinyData.SameSpecialArrow)
                {
                    if (SlotIndex == 0)
                    {
                        CurrentQuantityText.text = Mathf.Min(current.CurrentQuantityByCurrentBow, current.MaxQuantityByCurrentBow).ToStringFast();
                    }
                    else
                    {
                        CurrentQuantityText.text = Mathf.Max(0, current.CurrentQuantityByCurrentBowIfSameType).ToStringFast();
                    }
                }
                else
                {
                    CurrentQuantityText.text = current.CurrentQuantityByCurrentBow.ToStringFast();
                }
            }
            else
            {
                CurrentQuantityText.text = "0";
                ItemImage.color = ItemImage.color.SetAlpha(0.0f);
            }
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Normal-arrow slots ignore clicks.
        if (IsNormalArrow)
        {
            return;
        }
        // An empty slot records which slot to fill and opens equipment with Recalculate as its
        // callback; a filled slot is unequipped, saved and redrawn.
        if (IsEmpty)
        {
            EquipmentGUI.SelectedSlot = SlotIndex;
            EquipmentGUI.Show(SmithGUI.Instance.Recalculate);
        }
        else
        {
            TinyData.Instance.SelectedArrows[SlotIndex] = -1;
            TinyData.Save();
            SmithGUI.Instance.Recalculate();
        }
    }
}
