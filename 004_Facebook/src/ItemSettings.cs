/*
 * Shared asset listing purchasable and reward items, currency flag colours, button sprites and the
 * base store limit, plus a cached lookup of one gem pack item.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemSettings : ScriptableObjectBase<ItemSettings>
{
    public List<Item> Items = new List<Item>();

    public List<RewardItem> RewardItems = new List<RewardItem>();

    public UnityEngine.Color GoldFlag;

    public UnityEngine.Color GemFlag;

    public UnityEngine.Sprite BuyButton;

    public UnityEngine.Sprite CloseButton;

    public int DefaultStoreLimit;

    private static Item s_AdvertItem;

    public static Item AdvertItem
    {
        get
        {
            // A failed search leaves the cache null, so it is repeated on every access until the
            // item exists.
            if (s_AdvertItem == null)
            {
                s_AdvertItem = ScriptableObjectBase<ItemSettings>.Instance.Items.Find(p => p.ID == "gem_pack_0");
            }

            return s_AdvertItem;
        }
    }
}
