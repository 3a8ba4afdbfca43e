/*
 * Hosts the Unity IAP store listener. It builds the product catalogue from the loaded
 * IAPStoreProxySettings, starts Unity Purchasing, and keeps the controller and extensions it is
 * given once setup succeeds. Purchase, product lookup and restore requests from IAPStoreProxy
 * reach the store only after that handshake; before it they are dropped or return null. Results
 * flow back the other way: failed and processed purchases go straight to IAPStoreProxy, which owns
 * the caller callbacks and the receipt check. On Apple platforms it also registers a
 * deferred-purchase listener and uses the Apple extension to restore transactions.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;

public class IAPStoreBehaviour : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Set together with m_Extensions in OnInitialized; IsInitialized tests that both are non-null.
    /// </summary>
    private IStoreController m_Controller;
    private IExtensionProvider m_Extensions;
    /// <summary>
    /// Assigned only on iPhone or OSX players and stays null elsewhere, which is why
    /// RestorePurchases checks the platform before using it.
    /// </summary>
    private IAppleExtensions m_AppleExtensions;

    /// <summary>
    /// Registers every configured product under its generic ID, mapped to its App Store and Google
    /// Play IDs, then hands the builder to Unity Purchasing. Unity Purchasing later calls
    /// OnInitialized or OnInitializeFailed. Returns at once if already initialized.
    /// </summary>
    public void InitializePurchasing()
    {
        if (IsInitialized)
        {
            return;
        }

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // The Google Play public key is read from the settings' GooglePlayId.
        builder.Configure<IGooglePlayConfiguration>().SetPublicKey(ProtoLoader<IAPStoreProxySettings>.Instance.GooglePlayId);

        for (int i = 0; i < ProtoLoader<IAPStoreProxySettings>.Instance.Products.Count; i++)
            builder.AddProduct(ProtoLoader<IAPStoreProxySettings>.Instance.Products[i].ID, (ProductType)ProtoLoader<IAPStoreProxySettings>.Instance.Products[i].Type,
                                    new IDs()
                                {
                                    { ProtoLoader<IAPStoreProxySettings>.Instance.Products[i].IPhoneID, AppleAppStore.Name },
                                    { ProtoLoader<IAPStoreProxySettings>.Instance.Products[i].GoogleID, GooglePlay.Name },
                                });


        // Initialization finishes asynchronously, so IsInitialized stays false until OnInitialized
        // runs and purchases requested before then are not sent.
        UnityPurchasing.Initialize(this, builder);
    }

    /// <summary>
    /// True only after a successful OnInitialized. A failed initialization leaves it false until
    /// InitializePurchasing is called again and succeeds.
    /// </summary>
    public bool IsInitialized
    {
        get
        {
            return m_Controller != null && m_Extensions != null;
        }
    }

    /// <summary>
    /// Unity calls this once the component is active, so initialization starts as soon as
    /// IAPStoreProxy adds the component.
    /// </summary>
    void Start ()
    {
        Debug.Log("Initializing Store");
        if (IsInitialized == false)
        {
            // Initialize IAP
            InitializePurchasing();
        }
    }

    #region Implement Interfaces

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("Initializing Store succeed!");
        m_Controller = controller;
        m_Extensions = extensions;

        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
        {
            // Set up Apple extensions (App Store & Mac App Store extensions).
            m_AppleExtensions = extensions.GetExtension<IAppleExtensions>();
            m_AppleExtensions.RegisterPurchaseDeferredListener(OnDeferred);
        }
    }

    /// <summary>
    /// Only logs the reason. No purchase callback runs, and IsInitialized stays false, so later
    /// proxy purchases report failure immediately.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.LogError("Billing failed to initialize!");
        switch (error)
        {
            case InitializationFailureReason.AppNotKnown:
                Debug.LogError("Is your App correctly uploaded on the relevant publisher console?");
                break;
            case InitializationFailureReason.PurchasingUnavailable:
                Debug.LogError("Billing disabled!");
                break;
            case InitializationFailureReason.NoProductsAvailable:
                Debug.LogError("No products available for purchase!");
                break;
        }
    }

    public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
    {
        Debug.LogError("Purchase failed!");
        IAPStoreProxy.PurchaseFailed(i, p);
    }

    /// <summary>
    /// The returned value tells Unity IAP whether the transaction is finished; it is whatever
    /// IAPStoreProxy.ProcessPurchase decides after checking the receipt.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        Debug.Log("Purchase succeed!");
        return IAPStoreProxy.ProcessPurchase(e);
    }

    /// <summary>
    /// Only logs, so a deferred purchase triggers neither the success nor the failure callback
    /// here.
    /// </summary>
    private void OnDeferred(Product item)
    {
        Debug.Log("Purchase deferred: " + item.definition.id);
    }

    #endregion

    #region Purchase functions

    /// <summary>
    /// Does nothing when not initialized; the proxy checks IsInitialized first and reports failure
    /// itself.
    /// </summary>
    public void Purchase(string id)
    {
        if (IsInitialized)
        {
            m_Controller.InitiatePurchase(id);
        }
    }

    public void Purchase(string id, string payload)
    {
        if (IsInitialized)
        {
            m_Controller.InitiatePurchase(id, payload);
        }
    }

    /// <summary>
    /// Returns null before initialization; otherwise returns whatever WithID yields for the given
    /// ID.
    /// </summary>
    public Product GetProduct(string id)
    {
        if (IsInitialized)
        {
            return m_Controller.products.WithID(id);
        }

        return null;
    }

    /// <summary>
    /// Restored transactions arrive through ProcessPurchase like new purchases, so the success
    /// callback stored by the proxy is the one that sees them.
    /// </summary>
    public void RestorePurchases()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized)
        {
            // ... report the situation and stop restoring.
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // If we are running on an Apple device ...
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            // ... begin restoring purchases
            Debug.Log("RestorePurchases started ...");

            // Fetch the Apple store-specific subsystem.

            // Begin the asynchronous process of restoring purchases.
            m_AppleExtensions.RestoreTransactions((bool result) =>
                {
                    // The first phase of restoration. If no more responses are received on ProcessPurchase then
                    // no purchases are available to be restored.
                    Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
                });
        }
        else
        {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }
    #endregion
}
