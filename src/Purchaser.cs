/*
 * Sets up in-app purchasing for four products and starts purchases on request. Start begins
 * initialization once. The store then calls OnInitialized, which fills the static controller and
 * extension fields that every later buy checks, so the Buy methods do nothing until that callback
 * has run. ProcessPurchase acknowledges every purchase as complete.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;


public class Purchaser : MonoBehaviour, IStoreListener
{

    private static string kProductIDNoAds = "com.norravo.randomspace.noads";
    private static string kProductIDDonate1 = "com.norravo.randomspace.donate1";
    private static string kProductIDDonate2 = "com.norravo.randomspace.donate2";
    private static string kProductIDDonate3 = "com.norravo.randomspace.donate3";

    private static string kProductNameGooglePlayConsumable = "com.unity3d.test.services.purchasing.consumable";
    private static string kProductNameGooglePlayNonConsumable = "com.unity3d.test.services.purchasing.nonconsumable";

    /// <summary>
    /// Static so the store connection outlives a single instance; a new Purchaser's Start skips
    /// initialization when a controller already exists.
    /// </summary>
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;

    void Start()
    {
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
    }

    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.Configure<IGooglePlayConfiguration>().SetPublicKey("YOUR_GOOGLE_PLAY_PUBLIC_KEY");

        builder.AddProduct(kProductIDNoAds, ProductType.Consumable);
        builder.AddProduct(kProductIDDonate1, ProductType.Consumable);
        builder.AddProduct(kProductIDDonate2, ProductType.Consumable);
        builder.AddProduct(kProductIDDonate3, ProductType.Consumable);

        // Initialization is asynchronous: this call returns at once, and the result arrives
        // through OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        // Both references must be set; OnInitialized sets them together.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void BuyNoAds()
    {
        BuyProductID(kProductIDNoAds);
    }
    public void BuyDonate1()
    {
        BuyProductID(kProductIDDonate1);
    }
    public void BuyDonate2()
    {
        BuyProductID(kProductIDDonate2);
    }
    public void BuyDonate3()
    {
        BuyProductID(kProductIDDonate3);
    }

    /// <summary>
    /// Starts a store purchase only when the store is initialized and the product exists and is
    /// available. Otherwise, or on any exception, it returns without effect or report, so callers
    /// cannot tell whether a buy began.
    /// </summary>
    void BuyProductID(string productId)
    {
        try
        {
            if (IsInitialized())
            {
                Product product = m_StoreController.products.WithID(productId);

                if (product != null && product.availableToPurchase)
                {
                    m_StoreController.InitiatePurchase(product);
                }
                else
                {
                }
            }
            else
            {
            }
        }
        catch (Exception)
        {
        }
    }




    // --- IStoreListener

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }


    public void OnInitializeFailed(InitializationFailureReason error)
    {
    }

    /// <summary>
    /// Each branch matches the purchased ID ordinally. Whether or not an ID matches, Complete is
    /// returned, which tells the store the transaction is finished and should not be sent again.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        if (String.Equals(args.purchasedProduct.definition.id, kProductIDNoAds, StringComparison.Ordinal))
        {
        }
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDDonate1, StringComparison.Ordinal))
        {
        }
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDDonate2, StringComparison.Ordinal))
        {
        }
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDDonate3, StringComparison.Ordinal))
        {
        }
        return PurchaseProcessingResult.Complete;
    }


    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
    }
}
