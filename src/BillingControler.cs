/*
 * Keeps itself alive across scene loads, initializes the billing wrapper on Start, and exposes one
 * public method per store action. Each method logs its name and passes a product ID, or a restore
 * request, to GoogleBillingManager.
 */
using UnityEngine;


/// <summary>
/// Purchase entry points; each hands its product to GoogleBillingManager, which grants it once paid.
/// </summary>
public class BillingControler : MonoBehaviour {

   
    void Start()
    {
        DontDestroyOnLoad(gameObject);

        // init checks a static flag, so when Start runs again on another instance the billing
        // service is not connected a second time.
        GoogleBillingManager.init();
    }


    public void BuySmallPackage()
    {
        Debug.Log("BuySmallPackage");
        GoogleBillingManager.purchase(GoogleBillingManager._BUY_SMALL_PACKAGE);
    }

    public void BuyMediumPackage()
    {
        Debug.Log("BuyMediumPackage");
        GoogleBillingManager.purchase(GoogleBillingManager._BUY_MEDIUM_PACKAGE);
    }

    public void BuyLargePackage()
    {
        Debug.Log("BuyLargePackage");
        GoogleBillingManager.purchase(GoogleBillingManager._BUY_LARGE_PACKAGE);
    }

    public void BuyHugePackage()
    {
        Debug.Log("BuyHugePackage");
        GoogleBillingManager.purchase(GoogleBillingManager._BUY_HUGE_PACKAGE);
        
    }

    public void RESTORE_PURCHASES()
    {
        Debug.Log("RESTORE_PURCHASES");
        GoogleBillingManager.restore();
    }

}
