/*
 * Shows how many of one special arrow remain, counting from the quantity in the current game
 * toward the arrow's real quantity for the current bow. MapArrow pairs the SpecialArrow with the
 * GameArrow of the same InternalType and fixes both counts. SetQuantity interpolates between the
 * two counts, and ShowRealQuantity shows the end value. Every text update is skipped once the slot
 * has been deactivated.
 */
using UnityEngine;
using UnityEngine.UI;

public class RemainingArrowGUI : BaseBehaviour
{
    public Image ArrowImage;
    public Image WarningImage;
    public Text Quantity;

    public bool IsEnabled;

    private SpecialArrow arrow;
    private GameArrow gameArrow;

    private int GameQuantity;
    private int RealQuantity;

    private int QuantityDiff => RealQuantity - GameQuantity;

    public void MapArrow(SpecialArrow mapped, int specialSlotIndex = -1)
    {
        cachedGameObject.SetActive(true);
        arrow = mapped;
        gameArrow = GameControl.GameArrows.Find((p) => p.InternalType == mapped.InternalType);

        if (mapped.IsEnabled)
        {
            IsEnabled = true;
            cachedGameObject.SetActive(true);

            ArrowImage.sprite = mapped.ImageSprite;

            GameQuantity = gameArrow.CurrentQuantity;
            RealQuantity = mapped.CurrentQuantityByCurrentBow;

            Quantity.text = GameQuantity.ToStringFast();
            WarningImage.gameObject.SetActive(false);
        }
        else
        {
            Deactivate();
        }
    }

    public void RequeryArrow()
    {
        if (IsEnabled)
        { 
            Quantity.text = arrow.CurrentQuantityByCurrentBow.ToStringFast();
        }
    }

    public void Deactivate()
    {
        cachedGameObject.SetActive(false);
        IsEnabled = false;
    }

    public void SetQuantity(float percent)
    {
        // Example: GameQuantity 5 and RealQuantity 15 give a difference of 10, so percent 0.5
        // shows 5 + 5 = 10 and percent 1 shows 15.
        if (IsEnabled)
            Quantity.text = (GameQuantity + Mathf.RoundToInt(QuantityDiff * percent)).ToStringFast();
    }

    internal void ShowRealQuantity()
    {
        if (IsEnabled)
            Quantity.text = RealQuantity.ToStringFast();
    }
}
