/*
 * Static entry point the game uses for in-app purchases. At load, if the settings allow it, it
 * creates a persistent GameObject carrying IAPStoreBehaviour and then routes purchase, restore and
 * product lookup calls to it. Each purchase or restore call replaces a single shared pair of
 * callbacks, so only the most recent caller hears the result. When the store reports back,
 * PurchaseFailed logs the reason and calls the failure callback, while ProcessPurchase validates
 * the receipt locally and picks success or failure from the outcome.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;

public static class IAPStoreProxy
{
    /// <summary>
    /// One shared slot each: starting a second purchase before the first finishes overwrites the
    /// first caller's callbacks.
    /// </summary>
    static Action OnPurchaseFailed;
    static Action<PurchaseEventArgs> OnPurchaseSucceed;
    /// <summary>
    /// Set only by InitializeCallbackObject, so it stays null when the settings disallow the
    /// plugin.
    /// </summary>
    static IAPStoreBehaviour Script;

    #region Plugin Standards

    /// <summary>
    /// Runs once before the first scene loads, so the store object exists before scene code calls
    /// Purchase.
    /// </summary>
    [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
    public static void InitializePlugin()
    {
        if(ProtoLoader<IAPStoreProxySettings>.Instance.Allowed)
            InitializeCallbackObject();
    }

    static void InitializeCallbackObject()
    {
        // Create Object
        var script = new GameObject("IAPStoreProxy");
        // Keeps the listener alive across scene changes, because purchase results can arrive after
        // the scene that started them has been unloaded.
        GameObject.DontDestroyOnLoad(script);

        // Start listening
        Script = script.AddComponent<IAPStoreBehaviour>();
    }

    #endregion

    #region Purchase handlers

    /// <summary>
    /// Callbacks are stored before the call because the result arrives later through PurchaseFailed
    /// or ProcessPurchase. If the store is not initialized yet, onFail runs synchronously instead.
    /// </summary>
    public static void Purchase(string productID, Action<PurchaseEventArgs> onSuccess, Action onFail)
    {
        OnPurchaseSucceed = onSuccess;
        OnPurchaseFailed = onFail;

        if (Script.IsInitialized)
            Script.Purchase(productID);
        else if (OnPurchaseFailed != null)
            OnPurchaseFailed();
    }

    public static void Purchase(string productID, string payload, Action<PurchaseEventArgs> onSuccess, Action onFail)
    {
        OnPurchaseSucceed = onSuccess;
        OnPurchaseFailed = onFail;

        if (Script.IsInitialized)
            Script.Purchase(productID, payload);
        else if (OnPurchaseFailed != null)
            OnPurchaseFailed();
    }

    /// <summary>
    /// Only the success callback is replaced; the failure callback from the last purchase stays. On
    /// platforms other than Apple, nothing is restored, so this request never reaches onSuccess.
    /// </summary>
    public static void RestorePurchases(Action<PurchaseEventArgs> onSuccess)
    {
        OnPurchaseSucceed = onSuccess;
        Script.RestorePurchases();
    }

    #endregion

    /// <summary>
    /// Logs the reason by name, then calls the stored failure callback for every reason,
    /// UserCancelled included.
    /// </summary>
    public static void PurchaseFailed(Product i, PurchaseFailureReason p)
    {
        switch (p)
        {
            case PurchaseFailureReason.PurchasingUnavailable:
                Debug.LogError("PurchasingUnavailable");
                break;
            case PurchaseFailureReason.ExistingPurchasePending:
                Debug.LogError("ExistingPurchasePending");
                break;
            case PurchaseFailureReason.ProductUnavailable:
                Debug.LogError("ProductUnavailable");
                break;
            case PurchaseFailureReason.SignatureInvalid:
                Debug.LogError("SignatureInvalid");
                break;
            case PurchaseFailureReason.UserCancelled:
                Debug.LogError("UserCancelled");
                break;
            case PurchaseFailureReason.PaymentDeclined:
                Debug.LogError("PaymentDeclined");
                break;
            case PurchaseFailureReason.Unknown:
                Debug.LogError("Unknown");
                break;
            default:
                break;
        }

        if (OnPurchaseFailed != null)
            OnPurchaseFailed();
    }

    /// <summary>
    /// Checks the receipt against the platform tangle data and this app's bundle identifier. Any
    /// exception, whether a security exception or another kind, counts as an invalid purchase.
    /// </summary>
    public static PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        // Validate receipt
        bool validPurchase = true;
        var validator = new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(), Application.bundleIdentifier);
        try
        {
            // On Google Play, result has a single product ID.
            // On Apple stores, receipts contain multiple products.
            IPurchaseReceipt[] result = validator.Validate(e.purchasedProduct.receipt);

            // For informational purposes, we list the receipt(s)
            Debug.Log("Receipt is valid. Contents:");
            foreach (IPurchaseReceipt productReceipt in result)
            {
                Debug.Log(productReceipt.productID);
                Debug.Log(productReceipt.purchaseDate);
                Debug.Log(productReceipt.transactionID);

                GooglePlayReceipt google = productReceipt as GooglePlayReceipt;
                if (null != google)
                {
                    Debug.Log(google.purchaseState);
                    Debug.Log(google.purchaseToken);
                }

                AppleInAppPurchaseReceipt apple = productReceipt as AppleInAppPurchaseReceipt;
                if (null != apple)
                {
                    Debug.Log(apple.originalTransactionIdentifier);
                    Debug.Log(apple.cancellationDate);
                    Debug.Log(apple.quantity);
                }
            }
        }
        catch (IAPSecurityException)
        {
            Debug.Log("Invalid receipt, not unlocking content");
            validPurchase = false;
        }
        catch (Exception ex)
        {
            Debug.Log("IAP Exception occoured: " + ex.Message + " " + ex.StackTrace);
            validPurchase = false;
        }

        if (validPurchase)
        {
            if (OnPurchaseSucceed != null)
                OnPurchaseSucceed(e);
        }
        else
        {
            if (OnPurchaseFailed != null)
                OnPurchaseFailed();
        }

        // Complete is returned in every branch, invalid receipts included, so the store treats the
        // transaction as finished whether or not the success callback ran.
        return PurchaseProcessingResult.Complete;
    }

    /// <summary>
    /// Returns null until the store has initialized.
    /// </summary>
    public static Product GetProduct(string realPriceID)
    {
        if (Script.IsInitialized)
            return Script.GetProduct(realPriceID);

        return null;
    }
}
