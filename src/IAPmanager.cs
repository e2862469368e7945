/*
 * Sells in-app products through Unity Purchasing and writes their rewards to PlayerPrefs.
 * InitializePurchasing registers four non-consumable IDs and fourteen consumable IDs, then starts
 * initialization, which reports back through OnInitialized or OnInitializeFailed. UI buttons call
 * the Purchase methods, which play a click and pass a fixed ID to BuyProductID; the store then
 * answers through ProcessPurchase or OnPurchaseFailed. The controller and extension provider are
 * static, so every IAPManager shares them, and a later instance skips initialization once they are
 * set.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

// Deriving the Store Listener
public class IAPManager : MonoBehaviour, IStoreListener
{
    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    /// <summary>
    /// Product identifiers registered with the store; ProcessPurchase matches against them with an
    /// ordinal, case-sensitive comparison.
    /// </summary>
    public static string iap_removeAds = "remove_ads";
    public static string iap_FullGame = "unlock_full_game";
    public static string iap_DoubleScore = "double_money";

    /// <summary>
    /// Consumables that add only Currency: 10000, 50000, 100000 and 200000.
    /// </summary>
    public static string iap_cashBundle01 = "points_bundle1";
    public static string iap_cashBundle02 = "points_bundle2";
    public static string iap_cashBundle03 = "points_bundle3";
    public static string iap_cashBundle04 = "points_bundle4";

    /// <summary>
    /// Consumables that add both Currency and combo, from 10000 and 50 for bundle1 up to 300000 and
    /// 500 for bundle5.
    /// </summary>
    public static string iap_Bundle1 = "bundle1";
    public static string iap_Bundle2 = "bundle2";
    public static string iap_Bundle3 = "bundle3";
    public static string iap_Bundle4 = "bundle4";
    public static string iap_Bundle5 = "bundle5";

    /// <summary>
    /// Consumables that add only combo: 50, 100, 300, 400 and 500, matching the combo part of the
    /// five bundles.
    /// </summary>
    public static string iap_Dinero1 = "dinero1";
    public static string iap_Dinero2 = "dinero2";
    public static string iap_Dinero3 = "dinero3";
    public static string iap_Dinero4 = "dinero4";
    public static string iap_Dinero5 = "dinero5";
    /// <summary>
    /// Non-consumable that unlocks CAR1 through CAR12.
    /// </summary>
    public static string iap_unlock_cars = "unlock_cars";


    /// <summary>
    /// Optional; playClickSound skips the sound when this is unassigned.
    /// </summary>
    public AudioSource clickSound;


    void Start()
    {
        // If we haven't set up the Unity Purchasing reference
        if (m_StoreController == null)
        {
            // Begin to configure our connection to Purchasing
            InitializePurchasing();
        }
    }

    public void InitializePurchasing()
    {
        // StandardPurchasingModule picks the store for the platform the build runs on.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        // Non-consumables are owned once, while consumables can be bought again and again; the
        // split decides how the store treats repeat purchases.
        foreach (string id in new[] { iap_removeAds, iap_FullGame, iap_DoubleScore, iap_unlock_cars })
        {
            builder.AddProduct(id, ProductType.NonConsumable);
        }
        foreach (string id in new[] { iap_cashBundle01, iap_cashBundle02, iap_cashBundle03, iap_cashBundle04, iap_Bundle1, iap_Bundle2, iap_Bundle3, iap_Bundle4, iap_Bundle5, iap_Dinero1, iap_Dinero2, iap_Dinero3, iap_Dinero4, iap_Dinero5 })
        {
            builder.AddProduct(id, ProductType.Consumable);
        }
        // Initialization is asynchronous: the result arrives later through OnInitialized or
        // OnInitializeFailed, and until then BuyProductID only logs a failure.
        UnityPurchasing.Initialize(this, builder);
    }


    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    // cash buttons, car buttons
    public void PurchaseRemoveADS()
    {
       // Every Purchase method follows this pattern: a click sound, then BuyProductID with one
       // fixed ID. The reward is granted later in ProcessPurchase, not here.
       playClickSound();
        BuyProductID(iap_removeAds);
        
    }

    public void PurchaseFullGame()
    {
        playClickSound();
        BuyProductID(iap_FullGame);
    }
    public void PurchaseDoubleScore()
    {
        playClickSound();
        BuyProductID(iap_DoubleScore);
    }

    public void PurchaseCashBundle01()
    {
        playClickSound();
        BuyProductID(iap_cashBundle01);
    }
    public void PurchaseCashBundle02()
    {
        playClickSound();
        BuyProductID(iap_cashBundle02);
    }
    public void PurchaseCashBundle03()
    {
        playClickSound();
        BuyProductID(iap_cashBundle03);
    }
    public void PurchaseCashBundle04()
    {
        playClickSound();
        BuyProductID(iap_cashBundle04);
    }


    /// <summary>
    /// Unlocks cars only, while PurchaseFullGame grants these same cars plus ad removal and
    /// currency.
    /// </summary>
    public void PurchaseUnlockCar()
    {
        playClickSound();
        BuyProductID(iap_unlock_cars);
    }

    public void PurchaseBundle1()
    {
        playClickSound();
        BuyProductID(iap_Bundle1);
    }

    public void PurchaseBundle2()
    {
        playClickSound();
        BuyProductID(iap_Bundle2);
    }
    public void PurchaseBundle3()
    {
        playClickSound();
        BuyProductID(iap_Bundle3);
    }
    public void PurchaseBundle4()
    {
        playClickSound();
        BuyProductID(iap_Bundle4);
    }
    public void PurchaseBundle5()
    {
        playClickSound();
        BuyProductID(iap_Bundle5);
    }

    public void PurchaseDinero1()
    {
        playClickSound();
        BuyProductID(iap_Dinero1);
    }
    

    public void PurchaseDinero2()
    {
        playClickSound();
        BuyProductID(iap_Dinero2);
    }

    public void PurchaseDinero3()
    {
        playClickSound();
        BuyProductID(iap_Dinero3);
    }
    public void PurchaseDinero4()
    {
        playClickSound();
        BuyProductID(iap_Dinero4);
    }
    public void PurchaseDinero5()
    {
        playClickSound();
        BuyProductID(iap_Dinero5);
    }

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
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                // asynchronously.
                m_StoreController.InitiatePurchase(product);
            }
            else
            {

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

    public void RestorePurchases()
    {
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }


    }






    // IStoreListener Methods

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");


        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;
    }


    /// <summary>
    /// Nothing retries here. Purchases stay unavailable unless InitializePurchasing runs again, for
    /// example from the Start of a new IAPManager while the static controller is still null.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    /// <summary>
    /// Compares the purchased ID with each known product in turn and writes the matching reward to
    /// PlayerPrefs. GetInt returns 0 for a missing key, so first rewards count up from zero; for
    /// example, Currency 2500 plus points_bundle2 stores 52500.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        if (String.Equals(args.purchasedProduct.definition.id, iap_removeAds, StringComparison.Ordinal))
        {
            // ADSUNLOCK is saved before any UI work, so the flag persists even when no scene UI is
            // there to update.
            PlayerPrefs.SetInt("ADSUNLOCK", 1);
            // Both static instances must be set for the button to be hidden; otherwise only the
            // stored flag changes.
            if (MenuScript.instance != null && General.Instance != null)
            {
                    General.Instance.removeAdIap();
            }
        }
        else
        if (String.Equals(args.purchasedProduct.definition.id, iap_FullGame, StringComparison.Ordinal))
        {
            // The full game grants ad removal, the full-game flag, all twelve car flags and 100000
            // Currency at once.
            PlayerPrefs.SetInt("ADSUNLOCK", 1);
            PlayerPrefs.SetInt("UNLOCKFULLGAME", 1);

            PlayerPrefs.SetInt("CAR1", 1);
            PlayerPrefs.SetInt("CAR2", 1);
            PlayerPrefs.SetInt("CAR3", 1);
            PlayerPrefs.SetInt("CAR4", 1);
            PlayerPrefs.SetInt("CAR5", 1);
            PlayerPrefs.SetInt("CAR6", 1);
            PlayerPrefs.SetInt("CAR7", 1);
            PlayerPrefs.SetInt("CAR8", 1);
            PlayerPrefs.SetInt("CAR9", 1);
            PlayerPrefs.SetInt("CAR10", 1);
            PlayerPrefs.SetInt("CAR11", 1);
            PlayerPrefs.SetInt("CAR12", 1);

            // For example, Currency 2500 becomes 102500.
            PlayerPrefs.SetInt("Currency", PlayerPrefs.GetInt("Currency") + 100000);

            // The menu UI refreshes only when a MenuScript instance exists; the stored flags apply
            // either way.
            if (MenuScript.instance != null)
            {
                MenuScript.instance.setIAPButtons();
                MenuScript.instance.closePanelsOnReward();
            }
        }
        else 
        if (String.Equals(args.purchasedProduct.definition.id, iap_DoubleScore, StringComparison.Ordinal))
        {
            // Stores only the DOUBLESCORE flag; nothing else changes here.
            PlayerPrefs.SetInt("DOUBLESCORE", 1);
        }

        else if (String.Equals(args.purchasedProduct.definition.id, iap_cashBundle01, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("Currency", PlayerPrefs.GetInt("Currency") + 10000);
        }
        else
        if (String.Equals(args.purchasedProduct.definition.id, iap_cashBundle02, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("Currency", PlayerPrefs.GetInt("Currency") + 50000);
        }
        else
        if (String.Equals(args.purchasedProduct.definition.id, iap_cashBundle03, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("Currency", PlayerPrefs.GetInt("Currency") + 100000);
        }
        else
        if (String.Equals(args.purchasedProduct.definition.id, iap_cashBundle04, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("Currency", PlayerPrefs.GetInt("Currency") + 200000);
        }


        else if (String.Equals(args.purchasedProduct.definition.id, iap_Bundle1, StringComparison.Ordinal))
        {
            // The bundles add Currency and combo together; bundle1 adds 10000 and 50.
            PlayerPrefs.SetInt("Currency", PlayerPrefs.GetInt("Currency") + 10000);
            PlayerPrefs.SetInt("combo", PlayerPrefs.GetInt("combo") + 50);
        }
        else
        if (String.Equals(args.purchasedProduct.definition.id, iap_Bundle2, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("Currency", PlayerPrefs.GetInt("Currency") + 50000);
            PlayerPrefs.SetInt("combo", PlayerPrefs.GetInt("combo") + 100);
        }
        else
        if (String.Equals(args.purchasedProduct.definition.id, iap_Bundle3, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("Currency", PlayerPrefs.GetInt("Currency") + 100000);
            PlayerPrefs.SetInt("combo", PlayerPrefs.GetInt("combo") + 300);
        }
        else
        if (String.Equals(args.purchasedProduct.definition.id, iap_Bundle4, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("Currency", PlayerPrefs.GetInt("Currency") + 200000);
            PlayerPrefs.SetInt("combo", PlayerPrefs.GetInt("combo") + 400);
        }
        else
        if (String.Equals(args.purchasedProduct.definition.id, iap_Bundle5, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("Currency", PlayerPrefs.GetInt("Currency") + 300000);
            PlayerPrefs.SetInt("combo", PlayerPrefs.GetInt("combo") + 500);
        }


        else if (String.Equals(args.purchasedProduct.definition.id, iap_Dinero1, StringComparison.Ordinal))
        {
            // The Dinero products add combo only, with no Currency.
            PlayerPrefs.SetInt("combo", PlayerPrefs.GetInt("combo") + 50);
        }
        else
        if (String.Equals(args.purchasedProduct.definition.id, iap_Dinero2, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("combo", PlayerPrefs.GetInt("combo") + 100);
        }
        else
        if (String.Equals(args.purchasedProduct.definition.id, iap_Dinero3, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("combo", PlayerPrefs.GetInt("combo") + 300);
        }
        else
        if (String.Equals(args.purchasedProduct.definition.id, iap_Dinero4, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("combo", PlayerPrefs.GetInt("combo") + 400);
        }
        else
        if (String.Equals(args.purchasedProduct.definition.id, iap_Dinero5, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("combo", PlayerPrefs.GetInt("combo") + 500);
        }




        // unlock cars
        else if (String.Equals(args.purchasedProduct.definition.id, iap_unlock_cars, StringComparison.Ordinal))
        {
            // The same twelve flags as in the full-game branch; writing 1 again to a car already
            // unlocked changes nothing, so a repeat delivery leaves the same state.
            PlayerPrefs.SetInt("CAR1", 1);
            PlayerPrefs.SetInt("CAR2", 1);
            PlayerPrefs.SetInt("CAR3", 1);
            PlayerPrefs.SetInt("CAR4", 1);
            PlayerPrefs.SetInt("CAR5", 1);
            PlayerPrefs.SetInt("CAR6", 1);
            PlayerPrefs.SetInt("CAR7", 1);
            PlayerPrefs.SetInt("CAR8", 1);
            PlayerPrefs.SetInt("CAR9", 1);
            PlayerPrefs.SetInt("CAR10", 1);
            PlayerPrefs.SetInt("CAR11", 1);
            PlayerPrefs.SetInt("CAR12", 1);
            // unlockCarIap and closePanelsOnReward run only if the menu is present.
            if (MenuScript.instance != null)
            {
                MenuScript.instance.unlockCarIap();
                MenuScript.instance.closePanelsOnReward();
            }
        }
        else
        {
            // Unknown IDs are only logged, and the method still returns Complete below.
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }

        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchase data locally (always Complete for Non-Consumables).
        return PurchaseProcessingResult.Complete;
    }


    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {

        // Logs the store-specific ID rather than the generic one; a failure grants nothing and
        // changes no UI.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }


    void playClickSound()
    {
        // Unity's object truth test treats an unassigned or destroyed source as false.
        if (clickSound)
        {
            clickSound.Play();
        }
    }
}
