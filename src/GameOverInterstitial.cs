/*
 * On start, finds the ad controller by name and hides its banner. When Random.Range(0, 4) gives 0
 * or 2, half the time, it requests the delayed interstitial.
 */
using UnityEngine;

public class GameOverInterstitial : MonoBehaviour {

	private AdMobController adMobController;
	private int ran=0;

	// Use this for initialization
	void Start () {
		adMobController = GameObject.Find ("_AdMobController").GetComponent<AdMobController> ();

		adMobController.HideBanner ();

		ran = Random.Range (0, 4);
		if (ran == 0 || ran == 2) {
			print ("ShowInterstitial");
			ShowInterstitial ();
		}
	}

	void ShowInterstitial(){

		adMobController.ShowInterstitialAd ();

	}
}
