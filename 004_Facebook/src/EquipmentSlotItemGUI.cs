/*
 * Button for one arrow in the equipment picker; Setup activates it and stores the arrow, its index
 * and the callback to call.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class EquipmentSlotItemGUI : Button, IPointerClickHandler, IEventSystemHandler
{
    public Image ItemImage;

    public Action<int> OnClickCallback;

    private SpecialArrow currentArrow;
    
    private int currentArrowIndex;

    public void Setup(SpecialArrow arrow, int index, Action<int> callback)
    {
        this.gameObject.SetActive(true);
        this.ItemImage.sprite = arrow.ImageSprite;
        currentArrow = arrow;
        currentArrowIndex = index;
        this.OnClickCallback = callback;
    }

    /// <summary>
    /// The callback gets the stored index once and is then cleared, so later clicks do nothing
    /// until Setup runs again.
    /// </summary>
    public override void OnPointerClick(PointerEventData eventData)
    {
        base.OnPointerClick(eventData);
        if (this.OnClickCallback != null)
            this.OnClickCallback(currentArrowIndex);
        currentArrow = null;
        this.OnClickCallback = null;
    }
}
