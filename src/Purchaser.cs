using System;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Sets up Unity IAP for the remove-ads, non-consumable and subscription products, and records
/// remove-ads in PlayerPrefs.
/// </summary>
public class Purchaser : MonoBehaviour, IStoreListener {
    //productID
    public static string IDRemoveAds = "com.puzzle.iap.remove_ads";
    public static string kProductIDNonConsumable =  "nonconsumable";
    public static string kProductIDSubscription =  "subscription";
    // Apple App Store-specific product identifier for the subscription product.
    private static string kProductNameAppleSubscription =  "com.unity3d.subscription.new";
    // Google Play Store-specific product identifier subscription product.
    private static string kProductNameGooglePlaySubscription =  "com.puzzle.JewelsDeluxe.Match_3";
    public GameObject button_NoAds;
    private IStoreController m_StoreController;          // The Unity Purchasing system.
    private IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.
    static Action<bool> ev;

    // Start is called before the first frame update
    void Start()
    {
        // The button state is taken from the saved "removeads" flag every time this starts.
        if (PlayerPrefs.GetInt("removeads") == 1)
        {
            button_NoAds.SetActive(false);
        }
        else
        {
            button_NoAds.SetActive(true);
        }
        // The store references belong to this instance, so each new Purchaser starts its own
        // initialization.
        if (m_StoreController == null)
        {
            // Begin to configure our connection to Purchasing
            InitializePurchasing();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void InitializePurchasing()
    {
        // If we have already connected to Purchasing ...
        if (IsInitialized())
        {
            // ... we are done here.
            return;
        }

        // Create a builder, first passing in a suite of Unity provided stores.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // Add a product to sell / restore by way of its identifier, associating the general identifier
        // with its store-specific identifiers.
        builder.AddProduct(IDRemoveAds, ProductType.Consumable);
        // Continue adding the non-consumable product.
        builder.AddProduct(kProductIDNonConsumable, ProductType.NonConsumable);
        // And finish adding the subscription product. Notice this uses store-specific IDs, illustrating
        // if the Product ID was configured differently between Apple and Google stores. Also note that
        // one uses the general kProductIDSubscription handle inside the game - the store-specific IDs 
        // must only be referenced here. 
        builder.AddProduct(kProductIDSubscription, ProductType.Subscription, new IDs() {
			{ kProductNameAppleSubscription, AppleAppStore.Name },
			{ kProductNameGooglePlaySubscription, GooglePlay.Name },
		});
        // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
        // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }


    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }


    public void BuyRemoveAds()
    {
        BuyProductID(IDRemoveAds);
    }

    public void BuyNonConsumable()
    {
        BuyProductID(kProductIDNonConsumable);
    }


    public void BuySubscription()
    {
        BuyProductID(kProductIDSubscription);
    }


    /// <summary>
    /// When purchasing is not initialized or the product is not available, nothing happens and the
    /// caller gets no result.
    /// </summary>
    void BuyProductID(string productId)
    {
        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing 
            // system's products collection.
            Product product = m_StoreController.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                // asynchronously.
                m_StoreController.InitiatePurchase(product);
            }
            // Otherwise ...
            else
            {
            }
        }
        // Otherwise ...
        else
        {
        }
    }


    // Restore purchases previously made
    public void RestorePurchases()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... stop restoring. Consider either waiting longer, or retrying initialization.
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) =>
            {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then no purchases
                // are available to be restored.
            });
        }
        // Otherwise ...
        else
        {
            // We are not running on an Apple device. No work is necessary to restore purchases.
        }
    }


    //  
    // --- IStoreListener
    //

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.

        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;
    }


    /// <summary>
    /// The references stay null after a failure, so IsInitialized stays false and the buy and
    /// restore calls return without acting.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // IDs are matched ordinally against the general identifiers, not the store-specific ones.
        if (String.Equals(args.purchasedProduct.definition.id, IDRemoveAds, StringComparison.Ordinal))
        {
            button_NoAds.SetActive(false);
            // Persisting the flag is what keeps the button hidden on later launches.
            PlayerPrefs.SetInt("removeads", 1);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDNonConsumable, StringComparison.Ordinal))
        {
            //nonconsumable perchase
        }
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDSubscription, StringComparison.Ordinal))
        {
            //sub perchase
        }
        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 
        return PurchaseProcessingResult.Complete;
    }


    public void OnPurchaseFailed(UnityEngine.Purchasing.Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
    }
}
