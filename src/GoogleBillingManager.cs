/*
 * Static wrapper around BillingService. init subscribes to its purchase and restore events and
 * connects once; purchase and restore forward requests; a paid purchase result credits the
 * product. The small, medium and large packages add 10000, 30000 and 65000 to the saved
 * "TotalMeat" value, and the huge package sets "IsMiamiUnlocked" to 1. Restored products are only
 * logged.
 */
using UnityEngine;
using System.Collections.Generic;

public class GoogleBillingManager {

    public const string _BUY_SMALL_PACKAGE = "small_money_package";

    public const string _BUY_MEDIUM_PACKAGE = "medium_money_package";

    public const string _BUY_LARGE_PACKAGE = "large_money_package";
    
    public const string _BUY_HUGE_PACKAGE = "huge_money_package";

    private static Dictionary<string, int> dk;

    private static bool IsInitialized = false;


    /// <summary>
    /// Connects to the billing service once and listens for its answers.
    /// </summary>
    public static void init() {
        if(!IsInitialized) {
            // The handlers are attached before Connect. The flag stops a second init from
            // attaching them again, which would grant each purchase twice.
            BillingService.PurchaseFinished += OnPurchaseFinished;
            BillingService.ProductRestored += RestoreProducts;
            BillingService.Connect();
            IsInitialized = true;
        }
    }

   
    public static void purchase(string productId) {

        

        Debug.Log("purchase: " + productId);
        // Nothing is granted here; the grant happens later in OnPurchaseFinished, when the service
        // reports the result.
        BillingService.Purchase(productId);

    }


    private static void UnlockProducts(string productIdentifier)
    {
        

        // An unknown identifier matches no case and changes nothing.
        switch (productIdentifier)
        {

            case _BUY_SMALL_PACKAGE:
                {
                    // GetInt returns 0 when the key is absent, so the first small purchase stores
                    // 10000.
                    int totalMoney = PlayerPrefs.GetInt("TotalMeat");

                    totalMoney += 10000;

                    PlayerPrefs.SetInt("TotalMeat", totalMoney);

                  
                    break;
                }

            case _BUY_MEDIUM_PACKAGE:
                {
                    int totalMoney1 = PlayerPrefs.GetInt("TotalMeat");

                    totalMoney1 += 30000;

                    PlayerPrefs.SetInt("TotalMeat", totalMoney1);

                  
                    break;
                }

            case _BUY_LARGE_PACKAGE:
                {
                    int totalMoney2 = PlayerPrefs.GetInt("TotalMeat");

                    totalMoney2 += 65000;

                    PlayerPrefs.SetInt("TotalMeat", totalMoney2);

                   
                    break;
                }

            case _BUY_HUGE_PACKAGE:
                {
                    PlayerPrefs.SetInt("IsMiamiUnlocked", 1);
                    break;
                }


        }


    }

    public static void restore() {
        BillingService.RestorePurchases();
    }

    private static void OnPurchaseFinished(string productIdentifier, bool paid)
    {
        if (paid)
        {
            UnlockProducts(productIdentifier);
        }
    }

    private static void RestoreProducts(string productIdentifier)
    {
        Debug.Log("RestoreProducts" + productIdentifier);
    }	



    public static bool isInited {
        get {
            return IsInitialized;
        }
    }

}
