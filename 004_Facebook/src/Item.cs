/*
 * Describes one shop entry that protobuf-net can serialize, with RewardItem included as a subtype
 * under tag 10. It holds what the item costs and in which currency, and what it grants. It also
 * supplies how price and reward are shown and applies the reward after a purchase.
 */
using System;
using RalroRo.Helpers;
using ProtoBuf;
using UnityEngine;

[Serializable]
[ProtoContract, ProtoInclude(10, typeof(RewardItem))]
public class Item
{
    [ProtoMember(1)]public string ID;
    [ProtoMember(2)]public LanguageKey Name;
    [ProtoMember(3)]public LanguageKey Description;
    [ProtoMember(4)]public RalroRoSpriteRef SpriteRef;
    [ProtoMember(5)]public CurrencyType PriceType;
    [ProtoMember(6)]public float Price;
    [ProtoMember(7)]public CurrencyType RewardType;
    [ProtoMember(8)]public float Reward;

    /// <summary>
    /// Each new item gets a fresh GUID as its ID. It also gets empty language keys, so Name and
    /// Description start out non-null.
    /// </summary>
    public Item()
    {
        ID = Guid.NewGuid().ToString();
        Name = new LanguageKey(string.Empty);
        Description = new LanguageKey(string.Empty);
    }

    /// <summary>
    /// Gold prices are shown rounded to a whole number, so 99.6 becomes "100". Advert prices show
    /// the localized "inapp_advert" text. Every other type prints the float as it is.
    /// </summary>
    public string PriceString
    {
        get
        {
            switch (PriceType)
            {
                case CurrencyType.RealMoney:
                    return Price.ToString();
                case CurrencyType.Gold:
                    return PriceInt.ToString();
                case CurrencyType.Gem:
                    return Price.ToString();
                case CurrencyType.Advert:
                    return LanguageManager.Get("inapp_advert");
                default:
                    return Price.ToString();
            }
        }
    }
    public int PriceInt { get { return Mathf.RoundToInt(Price); } }

    public Sprite PriceSprite
    {
        get
        {
            return Store.GetImage(PriceType);
        }
    }

    /// <summary>
    /// Only gold and gem prices open a shop panel; other currencies do nothing.
    /// </summary>
    public void OpenPricePanel()
    {
        switch (PriceType)
        {
            case CurrencyType.Gold:
                ShopGUI.ShowGold();
                break;
            case CurrencyType.Gem:
                ShopGUI.ShowGem();
                break;
        }
    }

    public string RewardString
    {
        get
        {
            switch (RewardType)
            {
                case CurrencyType.RealMoney:
                    return Reward.ToString();
                case CurrencyType.Gold:
                    return RewardInt.ToString();
                case CurrencyType.Gem:
                    return Reward.ToString();
                case CurrencyType.Advert:
                    return LanguageManager.Get("inapp_advert");
                default:
                    return Reward.ToString();
            }
        }
    }
    public int RewardInt { get { return Mathf.RoundToInt(Reward); } }

    public Sprite RewardSprite
    {
        get
        {
            return Store.GetImage(RewardType);
        }
    }

    /// <summary>
    /// Adds the rounded reward to the matching TinyData counter, so a Gold reward of 49.7 adds 50.
    /// SpeedUp ignores the amount, and other reward types have no effect here. The method is
    /// virtual, so subtypes can replace it.
    /// </summary>
    public virtual void OnPurchaseSuccess()
    {
        switch (RewardType)
        {
            case CurrencyType.Gem:
                TinyData.Instance.PremiumEvent += RewardInt;
                break;
            case CurrencyType.Gold:
                TinyData.Instance.GoldEvent += RewardInt;
                break;
            case CurrencyType.XP:
                TinyData.Instance.XPEvent += RewardInt;
                break;
            case CurrencyType.SpeedUp:
                SmithGUI.Instance.ForceSpeedUp();
                break;
        }
    }
}
