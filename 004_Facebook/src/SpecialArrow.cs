/*
 * Protobuf-serialized record of one owned arrow type: its type stored as an int, its quantity, a
 * seen flag, and a timed band given by an end tick and a duration. Most properties read shared
 * state: arrow info from Arrows, selected slots from TinyData, and per-bow limits from the current
 * bow. Results therefore change as the selection or bow changes.
 */
using System;
using UnityEngine;
using System.Linq;
using ProtoBuf;

[Serializable, ProtoContract]
public class SpecialArrow
{
    [ProtoMember(1)]
    public int InternalType = (int)ArrowType.Normal;

    [ProtoMember(2)]
    public int Quantity = 0;

    [ProtoMember(3)]
    public bool Seen;

    /// <summary>
    /// Indicates that arrow band end tick.
    /// </summary>
    [ProtoMember(1001)]
    public long EndTick;

    /// <summary>
    /// Ticks are read as UTC; the band starts Duration ticks before the end.
    /// </summary>
    public DateTime EndDate { get { return new DateTime(EndTick, DateTimeKind.Utc); } }

    public DateTime StartDate { get { return new DateTime(EndTick - Duration, DateTimeKind.Utc); } }

    /// <summary>
    /// Total Duration
    /// </summary>
    [ProtoMember(1002)]
    public long Duration;

    public ArrowInfo Info { get { return Arrows.GetCachedInfo(InternalType); } }

    public ArrowType Type { get { return (ArrowType)InternalType; } set { this.InternalType = (int)value; } }

    public bool IsEnabled
    {
        get
        {
            return Arrows.GetCachedInfo(InternalType).HasEnoughXP;
        }
    }
    public bool IsEquipped
    {
        // Normal arrows count as always equipped. SelectedArrows holds indexes into
        // TinyData.Arrows, so this finds the first entry of the same type and checks whether its
        // index is selected.
        get { return (Type == ArrowType.Normal) || TinyData.Instance.SelectedArrows.Contains(TinyData.Instance.Arrows.FindIndex(p => p.InternalType == this.InternalType)); }
    }

    public int EquippedCount
    {
        get
        {
            // Counts the selected slots that point at this type, so one type can fill several
            // slots; normal arrows count as 1.
            return Type == ArrowType.Normal ? 1 : TinyData.Instance.SelectedArrows.Count(akkorezlesz => akkorezlesz == TinyData.Instance.Arrows.FindIndex(p => p.InternalType == this.InternalType));
        }
    }

    public long StartTick { get { return this.EndTick - this.Duration; } }

    public int RemainingQuantityAfterEquip { get { return IsEquipped ? Quantity - CurrentQuantityByCurrentBow : Quantity; } }

    public int CurrentQuantityByCurrentBow
    {
        get
        {
            // With Quantity 7, a cap of 3 per slot and 2 slots equipped, this gives min(7, 6) = 6.
            return Mathf.Min(Quantity, MaxQuantityByCurrentBow * EquippedCount);
        }
    }
    public int CurrentQuantityByCurrentBowIfSameType
    {
        get
        {
            // The amount beyond one slot's worth; the example above gives 3. It goes negative when
            // less than a full slot is loaded.
            return CurrentQuantityByCurrentBow - MaxQuantityByCurrentBow;
        }
    }

    public int MaxQuantityByCurrentBow { get { return Type == ArrowType.Normal ? Bows.CurrentSettingBow.NormalArrowQuantity : Bows.CurrentSettingBow.SpecialArrowQuantity; } }
    /// <summary>
    /// Doubles the special-arrow cap but not the normal cap.
    /// </summary>
    public int MaxQuantityByCurrentBowIfSame { get { return Type == ArrowType.Normal ? Bows.CurrentSettingBow.NormalArrowQuantity : Bows.CurrentSettingBow.SpecialArrowQuantity * 2; } }

    public int MaxQuantityByCurrentBowSubtractQuantity { get { return Mathf.Max(0, MaxQuantityByCurrentBow - Quantity); } }
    public int MaxQuantityByCurrentBowSubtractQuantityIfSame { get { return Mathf.Max(0, MaxQuantityByCurrentBowIfSame - Quantity); } }

    public int Price
    {
        get { return Arrows.GetCachedInfo(InternalType).PriceInt; }
    }

    /// <summary>
    /// Priced at a tenth of the unit price per arrow and rounded up; a cap of 3 at price 25 costs
    /// ceil(7.5) = 8.
    /// </summary>
    public int PriceForMaxQuantity { get { return Mathf.CeilToInt(MaxQuantityByCurrentBow * Arrows.GetCachedInfo(InternalType).PriceInt * 0.1f); } }

    public Sprite ImageSprite { get { return Arrows.ImageFromType(Type); } }

    public bool IsNormalArrow { get { return Type == ArrowType.Normal; } }

    public override string ToString()
    {
        return "Type: " + Type;
    }


}
