using System;
using UnityEngine;
using UnityEngine.Purchasing;
 
// Deriving the Purchaser class from IStoreListener enables it to receive messages from Unity Purchasing.
public class Purchaser : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Both references are static, so they outlive this component and are shared by every
    /// Purchaser. A second instance, or one created after a scene reload, finds the store already
    /// set up and skips initialization.
    /// </summary>
    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.
 
    /// <summary>
    /// These fields are public, static and writable. ProcessPurchase matches purchased ids against
    /// their current values with an ordinal, case-sensitive comparison, so reassigning one after
    /// InitializePurchasing sends that product to the unrecognized branch.
    /// </summary>
    public static string kProductIDCoins1Consumable = "coinspack1";
    public static string kProductIDCoins2Consumable = "coinspack2";
    public static string kProductIDCoins3Consumable = "coinspack3";
    public static string kProductIDCoins4Consumable = "coinspack4";
    public static string kProductIDCoins5Consumable = "coinspack5";
    public static string kProductIDCoins6Consumable = "coinspack6";
    public static string kProductIDCoins7Consumable = "remove_ads";
    public static string kProductIDCoins8Consumable = "unlock_game";
    public static string kProductIDCoins9Consumable = "rewards_2x";
    public static string kProductIDCoins10Consumable = "special_rewards";
    public static string kProductIDCoins11Consumable = "unlock_vehicles";
    public static string kProductIDCoins12Consumable = "unlock_levels";
    public static string kProductIDCoins13Consumable = "buy_schbus1";
    public static string kProductIDCoins14Consumable = "buy_schbus2";
    public static string kProductIDCoins15Consumable = "bus3_offbus";
   

    /// <summary>
    /// These are the store-specific ids registered for Google Play. Each one currently equals its
    /// generic id; for example, "coinspack1" is used for both.
    /// </summary>
    private static string kProductNameCoins1Consumable = "coinspack1";
    private static string kProductNameCoins2Consumable = "coinspack2";
    private static string kProductNameCoins3Consumable = "coinspack3";
    private static string kProductNameCoins4Consumable = "coinspack4";
    private static string kProductNameCoins5Consumable = "coinspack5";
    private static string kProductNameCoins6Consumable = "coinspack6";
    private static string kProductNameCoins7Consumable = "remove_ads";
    private static string kProductNameCoins8Consumable = "unlock_game";
    private static string kProductNameCoins9Consumable = "rewards_2x";
    private static string kProductNameCoins10Consumable = "special_rewards";
    private static string kProductNameCoins11Consumable = "unlock_vehicles";
    private static string kProductNameCoins12Consumable = "unlock_levels";
    private static string kProductNameCoins13Consumable = "buy_schbus1";
    private static string kProductNameCoins14Consumable = "buy_schbus2";
    private static string kProductNameCoins15Consumable = "bus3_offbus";


 
   
    
    /// <summary>
    /// Initialization is attempted only while no controller is stored. Exceptions are logged and
    /// swallowed, so a setup error does not stop this component.
    /// </summary>
    void Start()
    {
        // If we haven't set up the Unity Purchasing reference
        if (m_StoreController == null)
        {
            // Begin to configure our connection to Purchasing
            try
            {
                InitializePurchasing();
            }
            catch (Exception e)
            {
                Debug.Log(e.Message);
            }
        }
    }
 
    /// <summary>
    /// Registers all fifteen products and starts initialization, which is asynchronous. The outcome
    /// arrives later through OnInitialized or OnInitializeFailed, so IsInitialized stays false
    /// until then. The guard only checks stored references, so a second call before that callback
    /// starts another initialization.
    /// </summary>
    public void InitializePurchasing() 
    {
        if (IsInitialized())
        {
            return;
        }
 
        try
        {
            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
 
            // Every product here, including the unlocks and ad removal, is registered as
            // Consumable and mapped to a Google Play id only.
            builder.AddProduct(kProductIDCoins1Consumable, ProductType.Consumable, new IDs{
                { kProductNameCoins1Consumable, GooglePlay.Name },
            });

            builder.AddProduct(kProductIDCoins2Consumable, ProductType.Consumable, new IDs{
                { kProductNameCoins2Consumable, GooglePlay.Name },
            });
            builder.AddProduct(kProductIDCoins3Consumable, ProductType.Consumable, new IDs{
                { kProductNameCoins3Consumable, GooglePlay.Name },
            });
            builder.AddProduct(kProductIDCoins4Consumable, ProductType.Consumable, new IDs{
                { kProductNameCoins4Consumable, GooglePlay.Name },
            });
            builder.AddProduct(kProductIDCoins5Consumable, ProductType.Consumable, new IDs{
                { kProductNameCoins5Consumable, GooglePlay.Name },
            });
            builder.AddProduct(kProductIDCoins6Consumable, ProductType.Consumable, new IDs{
                { kProductNameCoins6Consumable, GooglePlay.Name },
            });
            builder.AddProduct(kProductIDCoins7Consumable, ProductType.Consumable, new IDs{
                { kProductNameCoins7Consumable, GooglePlay.Name },
            });
            builder.AddProduct(kProductIDCoins8Consumable, ProductType.Consumable, new IDs{
                { kProductNameCoins8Consumable, GooglePlay.Name },
            });
            builder.AddProduct(kProductIDCoins9Consumable, ProductType.Consumable, new IDs{
                { kProductNameCoins9Consumable, GooglePlay.Name },
            });
            builder.AddProduct(kProductIDCoins10Consumable, ProductType.Consumable, new IDs{
                { kProductNameCoins10Consumable, GooglePlay.Name },
            });
            builder.AddProduct(kProductIDCoins11Consumable, ProductType.Consumable, new IDs{
                { kProductNameCoins11Consumable, GooglePlay.Name },
            });
            builder.AddProduct(kProductIDCoins12Consumable, ProductType.Consumable, new IDs{
                { kProductNameCoins12Consumable, GooglePlay.Name },
            });
            builder.AddProduct(kProductIDCoins13Consumable, ProductType.Consumable, new IDs{
                { kProductNameCoins13Consumable, GooglePlay.Name },
            });
            builder.AddProduct(kProductIDCoins14Consumable, ProductType.Consumable, new IDs{
                { kProductNameCoins14Consumable, GooglePlay.Name },
            });
            builder.AddProduct(kProductIDCoins15Consumable, ProductType.Consumable, new IDs{
                { kProductNameCoins15Consumable, GooglePlay.Name },
            });
 
            // Passes this component as the listener, so the IStoreListener callbacks below run on
            // this instance.
            UnityPurchasing.Initialize(this, builder);
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }
    }
 
 
    /// <summary>
    /// OnInitialized sets both references together, so either one being null means initialization
    /// has not completed.
    /// </summary>
    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }
 
 
    public void BuyConsumable()
    {
        
    }
    public void BuyNonConsumable()
    {
    }
 
 
    public void BuySubscription()
    {
        
    }
    public void RemoveAds()
    {
        
    }
    /// <summary>
    /// Each BuyCoinsN forwards kProductIDCoinsN. The numbering of these methods, the id fields and
    /// the branches in ProcessPurchase must stay aligned.
    /// </summary>
    public void BuyCoins1()
    {
        BuyProductID(kProductIDCoins1Consumable);
    }
    public void BuyCoins2()
    {
        BuyProductID(kProductIDCoins2Consumable);
    }
    public void BuyCoins3()
    {
        BuyProductID(kProductIDCoins3Consumable);
    }
    public void BuyCoins4()
    {
        BuyProductID(kProductIDCoins4Consumable);
    }
    public void BuyCoins5()
    {
        BuyProductID(kProductIDCoins5Consumable);
    }
    public void BuyCoins6()
    {
        BuyProductID(kProductIDCoins6Consumable);
    }
    public void BuyCoins7()
    {
        BuyProductID(kProductIDCoins7Consumable);
    }
    public void BuyCoins8()
    {
        BuyProductID(kProductIDCoins8Consumable);
    }
    public void BuyCoins9()
    {
        BuyProductID(kProductIDCoins9Consumable);
    }
    public void BuyCoins10()
    {
        BuyProductID(kProductIDCoins10Consumable);
    }
    public void BuyCoins11()
    {
        BuyProductID(kProductIDCoins11Consumable);
    }
    public void BuyCoins12()
    {
        BuyProductID(kProductIDCoins12Consumable);
    }
    public void BuyCoins13()
    {
        BuyProductID(kProductIDCoins13Consumable);
    }
    public void BuyCoins14()
    {
        BuyProductID(kProductIDCoins14Consumable);
    }
    public void BuyCoins15()
    {
        BuyProductID(kProductIDCoins15Consumable);
    }
   
    /// <summary>
    /// This only starts a purchase; any grant happens later in ProcessPurchase. A call made before
    /// initialization, or for a product the store did not return or marks unavailable, is logged
    /// and dropped without retry.
    /// </summary>
    private void BuyProductID(string productId)
    {
        // If the stores throw an unexpected exception, use try..catch to protect my logic here.
        try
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
                    Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                    // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                    // asynchronously.
                    m_StoreController.InitiatePurchase(product);
                }
                // Otherwise ...
                else
                {
                    // ... report the product look-up failure situation  
                    Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                }
            }
            // Otherwise ...
            else
            {
                // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
                // retrying initiailization.
                Debug.Log("BuyProductID FAIL. Not initialized.");
            }
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }
    }
 
 
    // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
    // Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
    public void RestorePurchases()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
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
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
        }
        // Otherwise ...
        else
        {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }
 
 
    //  
    // --- IStoreListener
    //
 
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        Debug.Log("OnInitialized: PASS");
 
        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;
     
    }
 
 
    /// <summary>
    /// Nothing retries from here. Purchases stay refused until a later InitializePurchasing call
    /// succeeds.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }
 
 
    /// <summary>
    /// Grants rewards by matching the purchased id. Complete is returned on every path, including
    /// unrecognized ids and exceptions thrown while granting, so the store is not asked to deliver
    /// the purchase again.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // If a grant throws partway, the steps already done stay applied and the rest are skipped.
        // For example, a failing UI call after UpdateCurrency still leaves the coins credited.
        try
        {
            // A consumable product has been purchased by this user.
            if (String.Equals(args.purchasedProduct.definition.id, kProductIDCoins1Consumable, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                // Coin packs 1 to 6 credit 10000, 25000, 40000, 65000, 80000 and 150000
                // respectively.
                MissionManager.instance.UpdateCurrency(10000);
               
                UIManager.Instance.IAPSuccessState(true);
            }
            // A consumable product has been purchased by this user.
            else if (String.Equals(args.purchasedProduct.definition.id, kProductIDCoins2Consumable, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                MissionManager.instance.UpdateCurrency(25000);

                UIManager.Instance.IAPSuccessState(true);
            }
            // A consumable product has been purchased by this user.
            else if (String.Equals(args.purchasedProduct.definition.id, kProductIDCoins3Consumable, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                MissionManager.instance.UpdateCurrency(40000);

                UIManager.Instance.IAPSuccessState(true);
            }
            // A consumable product has been purchased by this user.
            else if (String.Equals(args.purchasedProduct.definition.id, kProductIDCoins4Consumable, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                MissionManager.instance.UpdateCurrency(65000);
               
                UIManager.Instance.IAPSuccessState(true);
            }
            // A consumable product has been purchased by this user.
            else if (String.Equals(args.purchasedProduct.definition.id, kProductIDCoins5Consumable, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                MissionManager.instance.UpdateCurrency(80000);
               
                UIManager.Instance.IAPSuccessState(true);
            }
            // A consumable product has been purchased by this user.
            else if (String.Equals(args.purchasedProduct.definition.id, kProductIDCoins6Consumable, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                MissionManager.instance.UpdateCurrency(150000);
               
                UIManager.Instance.IAPSuccessState(true);
            }
            // A consumable product has been purchased by this user.
            else if (String.Equals(args.purchasedProduct.definition.id, kProductIDCoins7Consumable, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                // Entitlements are stored as PlayerPrefs integer flags set to 1, and nothing in
                // this class clears them. The flags are written before IAPBuyCheck, so that call
                // runs with the new values already stored.
                PlayerPrefs.SetInt("RemoveAds", 1);
                MissionManager.instance.IAPBuyCheck();
               
                UIManager.Instance.IAPSuccessState(true);
            }
            // A consumable product has been purchased by this user.
            else if (String.Equals(args.purchasedProduct.definition.id, kProductIDCoins8Consumable, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                // unlock_game sets the flags of remove_ads, rewards_2x, special_rewards'
                // "UnlockSpacial", unlock_vehicles and unlock_levels, plus "FullUnlock".
                // "UnlockEveryThing" is written last, after the success UI call.
                PlayerPrefs.SetInt("FullUnlock", 1);
                PlayerPrefs.SetInt("RemoveAds", 1);
                PlayerPrefs.SetInt("2xReward", 1);
                PlayerPrefs.SetInt("UnlockSpacial", 1);
                PlayerPrefs.SetInt("UnlockAllBus", 1);
                PlayerPrefs.SetInt("UnlockAllLevel", 1);
                MissionManager.instance.IAPBuyCheck();
              
                UIManager.Instance.IAPSuccessState(true);
                PlayerPrefs.SetInt("UnlockEveryThing", 1);
            }
            // A consumable product has been purchased by this user.
            else if (String.Equals(args.purchasedProduct.definition.id, kProductIDCoins9Consumable, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                PlayerPrefs.SetInt("2xReward", 1);
                MissionManager.instance.IAPBuyCheck();
                
                UIManager.Instance.IAPSuccessState(true);
            }
            // A consumable product has been purchased by this user.
            else if (String.Equals(args.purchasedProduct.definition.id, kProductIDCoins10Consumable, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                // special_rewards sets the same bus keys as bus3_offbus ("BuyBus3" and "Bus6"),
                // plus ad removal and 5000 coins. It reports through SpacialOfferState instead of
                // IAPSuccessState.
                PlayerPrefs.SetInt("UnlockSpacial", 1);
                PlayerPrefs.SetInt("RemoveAds", 1);
                PlayerPrefs.SetInt("BuyBus3", 1);
                PlayerPrefs.SetInt("Bus6", 1);
                MissionManager.instance.IAPBuyCheck();
                MissionManager.instance.UpdateCurrency(5000);
                MissionManager.instance.RTCount.SpacialOfferPrompt(false);
                UIManager.Instance.SpacialOfferState(true);
            }
            // A consumable product has been purchased by this user.
            else if (String.Equals(args.purchasedProduct.definition.id, kProductIDCoins11Consumable, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                PlayerPrefs.SetInt("UnlockAllBus", 1);
                MissionManager.instance.IAPBuyCheck();
                
                UIManager.Instance.IAPSuccessState(true);
                // "Temp" is set by both unlock_vehicles and unlock_levels, in each case after the
                // success UI call.
                PlayerPrefs.SetInt("Temp", 1);
            }
            // A consumable product has been purchased by this user.
            else if (String.Equals(args.purchasedProduct.definition.id, kProductIDCoins12Consumable, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                PlayerPrefs.SetInt("UnlockAllLevel", 1);
                MissionManager.instance.IAPBuyCheck();
               
                UIManager.Instance.IAPSuccessState(true);
                PlayerPrefs.SetInt("Temp", 1);
            }
            // A consumable product has been purchased by this user.
            else if (String.Equals(args.purchasedProduct.definition.id, kProductIDCoins13Consumable, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                // buy_schbus1 and buy_schbus2 each set a matching "BuyBusN"/"BusN" pair, while
                // bus3_offbus pairs "BuyBus3" with "Bus6".
                PlayerPrefs.SetInt("BuyBus1", 1);
                PlayerPrefs.SetInt("Bus1", 1);
                MissionManager.instance.IAPBuyCheck();
               
                UIManager.Instance.IAPSuccessState(true);
                
            }
            // A consumable product has been purchased by this user.
            else if (String.Equals(args.purchasedProduct.definition.id, kProductIDCoins14Consumable, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                PlayerPrefs.SetInt("BuyBus2", 1);
                PlayerPrefs.SetInt("Bus2", 1);
                MissionManager.instance.IAPBuyCheck();
                
                UIManager.Instance.IAPSuccessState(true);
               
            }
            // A consumable product has been purchased by this user.
            else if (String.Equals(args.purchasedProduct.definition.id, kProductIDCoins15Consumable, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                PlayerPrefs.SetInt("BuyBus3", 1);
                PlayerPrefs.SetInt("Bus6", 1);
                MissionManager.instance.IAPBuyCheck();

                UIManager.Instance.IAPSuccessState(true);
            }
            // Or ... an unknown product has been purchased by this user.
            else
            {
                // Nothing is granted for an unrecognized id, yet Complete is still returned below.
                Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
            }
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }

 
        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 
        return PurchaseProcessingResult.Complete;
    }
 
 
    /// <summary>
    /// Logs storeSpecificId rather than the generic id, so this line shows the Google Play id.
    /// </summary>
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
}
