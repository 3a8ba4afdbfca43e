/*
 * Fills one shop entry from an Item and wires its button to a purchase flow. Setup writes the
 * name, images, reward and price into the UI fields, using the localized store price for
 * real-money items and the item's own price string otherwise, then replaces the button's
 * listeners. A click opens the shared ConfirmationGUI for an advert or for an affordable purchase,
 * or opens the item's price panel when currency is short. Confirming hands the item to
 * Store.TryPurchase. Update keeps advert buttons enabled only while a reward video is ready.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class ShopItemGUI:MonoBehaviour
{
    public Text Label;
    public Text RewardText;
    public Image RewardImage;
    public Text PriceText;
    public Image PriceImage;
    public Image ItemImage;

    public Button OnClickHandler;

    /// <summary>
    /// Set by Setup and read by Update, which does nothing while it is still null.
    /// </summary>
    public Item cachedItem;

    public void Setup(Item item)
    {
        Label.text = item.Name.Value;
        ItemImage.sprite = item.SpriteRef.Sprite;
        cachedItem = item;
        RewardText.text = item.RewardString;

        var rewardSprite = item.RewardSprite;
        // The image is re-activated in the other branch, so a reused entry always matches its
        // current item.
        if (rewardSprite == null)
        {
            RewardImage.gameObject.SetActive(false);
        }
        else
        {
            RewardImage.gameObject.SetActive(true);
            RewardImage.sprite = rewardSprite;
        }

        if (item.PriceType == CurrencyType.RealMoney)
        {
            // Real-money prices come from the purchasing product's localized metadata, looked up
            // by item ID; with no product the label shows "failed" instead of a price.
            var product = IAPStoreProxy.GetProduct(item.ID);
            if (product == null)
            {
                PriceText.text = "failed";
            }
            else
            {
                PriceText.text = product.metadata.localizedPriceString;
            }
        }
        else
        {
            PriceText.text = item.PriceString;
        }

        var priceSprite = item.PriceSprite;
        if (priceSprite == null)
        {
            PriceImage.gameObject.SetActive(false);
        }
        else
        {
            PriceImage.gameObject.SetActive(true);
            PriceImage.sprite = priceSprite;
        }
        
        OnClickHandler.interactable = true;
        // Clearing listeners first keeps repeated Setup calls from stacking handlers that would
        // each run a purchase flow on one click.
        OnClickHandler.onClick.RemoveAllListeners();
        OnClickHandler.onClick.AddListener(() =>
        {
            if (item.PriceType == CurrencyType.Advert)
            {
                RalroRoSingleton<ConfirmationGUI>.Instance.Initialize();
                RalroRoSingleton<ConfirmationGUI>.Instance.CanClose = true;
                RalroRoSingleton<ConfirmationGUI>.Instance.SetBuyText(LanguageManager.Get("inapp_advert"));
                RalroRoSingleton<ConfirmationGUI>.Instance.SetDescription(LanguageManager.GetFormat("purchase_advert_confirmation", item.RewardInt));
                RalroRoSingleton<ConfirmationGUI>.Instance.CancelAction = OnPurchaseConfirmationCancel;
                RalroRoSingleton<ConfirmationGUI>.Instance.BuyAction = () =>
                {
                    RalroRoSingleton<ConfirmationGUI>.Instance.Inactivate();
                    Store.TryPurchase(item, OnPurchaseConfirmationCancel, OnPurchaseConfirmationCancel);
                };
                RalroRoSingleton<ConfirmationGUI>.Instance.Draw();
                
                // Right after the dialog opens, the button stays enabled only if a reward video is
                // ready; Update re-checks this every frame.
                OnClickHandler.interactable = TinyAds.IsRewardVideoReadyToShow;
            }
            else if (!Store.HasEnoughCurrency(item))
            {
                // No confirmation is shown here; the item's own price panel opens instead.
                item.OpenPricePanel();
                return;
            }
            else
            {
                RalroRoSingleton<ConfirmationGUI>.Instance.Initialize();
                RalroRoSingleton<ConfirmationGUI>.Instance.CanClose = false;
                // The confirmation reuses the text already shown on this entry, so real-money
                // items show the localized store price.
                RalroRoSingleton<ConfirmationGUI>.Instance.SetPrice(PriceText.text);
                if (item.RewardType == CurrencyType.Gem)
                {
                    RalroRoSingleton<ConfirmationGUI>.Instance.SetDescription(LanguageManager.GetFormat("purchase_gem_confirmation", item.RewardInt,PriceText.text));
                }
                else if (item.RewardType == CurrencyType.Gold)
                {
                    RalroRoSingleton<ConfirmationGUI>.Instance.SetPriceSprite(item.PriceSprite);
                    RalroRoSingleton<ConfirmationGUI>.Instance.SetDescription(LanguageManager.GetFormat("purchase_gold_confirmation", item.RewardInt,PriceText.text));
                }
                RalroRoSingleton<ConfirmationGUI>.Instance.CancelAction = OnPurchaseConfirmationCancel;
                RalroRoSingleton<ConfirmationGUI>.Instance.BuyAction = () =>
                {
                    RalroRoSingleton<ConfirmationGUI>.Instance.Inactivate();
                    RalroRoSingleton<ConfirmationGUI>.Instance.HideButtons();
                    RalroRoSingleton<ConfirmationGUI>.Instance.SetDescription(LanguageManager.Get("connecting_to_store"));
                    // The indicator runs while the store is contacted;
                    // OnPurchaseConfirmationCancel, passed as both TryPurchase callbacks, stops
                    // it.
                    Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
                    Handheld.StartActivityIndicator();
                    Store.TryPurchase(item, OnPurchaseConfirmationCancel, OnPurchaseConfirmationCancel);
                };
                RalroRoSingleton<ConfirmationGUI>.Instance.Draw();
            }


        });
    }

    public void Update()
    {
        if (cachedItem != null && cachedItem.PriceType == CurrencyType.Advert)
        {
            OnClickHandler.interactable = TinyAds.IsRewardVideoReadyToShow;
        }       
    }
    /// <summary>
    /// Serves as the cancel action and as both purchase callbacks: it hides the dialog and stops
    /// the activity indicator, including on the advert path, which never started one.
    /// </summary>
    void OnPurchaseConfirmationCancel()
    {
        RalroRoSingleton<ConfirmationGUI>.Instance.Hide();
        Handheld.StopActivityIndicator();
    }
}
