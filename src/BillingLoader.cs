/*
 * Makes sure an object exists for each of four service prefabs: billing, Google Play services,
 * image ads and video ads. On Awake each one is looked up by a fixed object name, and the prefab
 * is instantiated and renamed only when no active object with that name is found. A scene that
 * runs this again therefore skips any prefab whose earlier instance still exists under its name.
 */
using UnityEngine;

public class BillingLoader : MonoBehaviour {

    [SerializeField]
    private GameObject billingControllerPref;

    [SerializeField]
    private GameObject GPSControllerPref;


    [SerializeField]
    private GameObject imageAdsManager;

    [SerializeField]
    private GameObject videoAdsManager;


    void Awake()
    {
        if (!GameObject.Find("_BILLING_CONTROLLER"))
        {
            GameObject obj = (GameObject)Instantiate(billingControllerPref);

            // The name is what later Find calls match on; other scripts look up
            // "my_GooglePlayServices" the same way.
            obj.name = "_BILLING_CONTROLLER";
        }


        if (!GameObject.Find("my_GooglePlayServices"))
        {
            GameObject obj = (GameObject)Instantiate(GPSControllerPref);

            obj.name = "my_GooglePlayServices";

        }


        if (!GameObject.Find("ImageAdsManager"))
        {
            GameObject obj = (GameObject)Instantiate(imageAdsManager);

            obj.name = "ImageAdsManager";
        }


        if (!GameObject.Find("VideoAdsManager"))
        {
            GameObject obj = (GameObject)Instantiate(videoAdsManager);

            obj.name = "VideoAdsManager";
        }

    }

}
