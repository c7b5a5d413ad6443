using UnityEngine;


/// <summary>
/// Purchase entry points that only log; nothing is bought or granted here.
/// </summary>
public class BillingControler : MonoBehaviour {

   
    void Start()
    {
        // Kept alive across scenes; BillingLoader names the instance so it is not created twice.
        DontDestroyOnLoad(gameObject);
    }


    public void BuySmallPackage()
    {
        Debug.Log("BuySmallPackage");
    }

    public void BuyMediumPackage()
    {
        Debug.Log("BuyMediumPackage");
    }

    public void BuyLargePackage()
    {
        Debug.Log("BuyLargePackage");
    }

    public void BuyHugePackage()
    {
        Debug.Log("BuyHugePackage");
        
    }

    public void RESTORE_PURCHASES()
    {
        Debug.Log("RESTORE_PURCHASES");
    }

}
