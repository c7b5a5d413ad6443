/*
 * Initializes the OneSignal SDK at startup by pairing StartInit with EndInit.
 */
using UnityEngine;

public class OneSignalInit : MonoBehaviour {

	// Use this for initialization
	void Start () {

		OneSignal oneSignal = OneSignal.StartInit("YOUR_ONESIGNAL_APP_ID", null);
		oneSignal.EndInit();
	
	}

}
