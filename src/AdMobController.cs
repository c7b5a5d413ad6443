/*
 * Keeps one ad controller alive across scene loads. Start sets up AdMob banners, an interstitial
 * and a rewarded video, and two flags track whether each full-screen ad is ready. Load calls
 * subscribe to the plugin's load events, and the callbacks unsubscribe themselves and set the
 * flags. ShowInterstitial and ShowRewardedVideo clear their flag and schedule a reload five
 * seconds later through Invoke. Close handlers are subscribed just before an ad is shown; they
 * then load the main menu, quit the app or restore a saved free game.
 */
using UnityEngine;
using SA.Common.Pattern;

public class AdMobController : MonoBehaviour {

	//----Banners
	private const string BANNER_ID = "YOUR_ADMOB_BANNER_UNIT_ID";
	
	//--Interstisials
	//AdMob Ads
	private const string INTERSTISIALS_ID = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";

	//Rewarded videos
	private const string REWARDED_VIDEO_ID = "YOUR_ADMOB_REWARDED_VIDEO_UNIT_ID";
	
	
	//ADS////////////////////////
	private GoogleMobileAdBanner banner;
	public GoogleMobileAdBanner bannerMainMenu;

	/// <summary>
	/// Only OnInterstitialLoaded sets this to true, and each show path sets it back to false, so
	/// one loaded ad is shown at most once.
	/// </summary>
	private bool IsInterstisialsAdReady=false;
	private bool IsRewardedVideoReady=false;

	public bool isRewardedVideoReady{
		get{
			return (IsRewardedVideoReady);
		}
	}

	void Awake(){
		// Keeps the object, its flags and its event subscriptions alive across LoadLevel calls.
		DontDestroyOnLoad(gameObject);
	}

	// Use this for initialization
	void Start () {
		//Init module with bannerID
		AndroidAdMob.Client.Init(BANNER_ID);
		AndroidAdMob.Client.SetInterstisialsUnitID(INTERSTISIALS_ID);
		Singleton<AndroidAdMobController>.Instance.SetRewardedVideoAdUnitID(REWARDED_VIDEO_ID);
		banner = AndroidAdMob.Client.CreateAdBanner (TextAnchor.LowerCenter, GADBannerSize.IAB_MRECT);
		// Both banners start hidden; ShowBanner and ShowBannerMainMenu later set ShowOnLoad to
		// true and call Show.
		banner.ShowOnLoad = false;
		bannerMainMenu = AndroidAdMob.Client.CreateAdBanner (TextAnchor.LowerLeft, GADBannerSize.BANNER);
		bannerMainMenu.ShowOnLoad = false;

		LoadInterstitial ();

			//LoadRewardedVideo
		LoadRewardedVideo ();
	}
	
	
//-----Banners----	
	public void ShowBanner(){
		print ("Show banner");
		banner.ShowOnLoad = true;
		banner.Show();
	}
	public void HideBanner(){
		print ("Hide banner");
		banner.Hide();
	}

	public void ShowBannerMainMenu(){
		print ("Show bannerMainMenu");
		bannerMainMenu.ShowOnLoad = true;
		bannerMainMenu.Show();
	}
	public void HideBannerMainMenu(){
		print ("Hide banner");
		bannerMainMenu.Hide();
	}

//-----InterstitialAds----
	public void LoadInterstitial(){
		print("InterstitialLoad");
		AndroidAdMob.Client.LoadInterstitialAd ();
		// These handlers are subscribed on every call, and whichever of OnInterstitialLoaded or
		// OnInterstitialFailedLoaded fires removes both again.
		AndroidAdMob.Client.OnInterstitialLoaded += OnInterstitialLoaded;
		AndroidAdMob.Client.OnInterstitialFailedLoading += OnInterstitialFailedLoaded;
	}
	private void ShowInterstitial(){
		print ("InterstitialShow");
		if (IsInterstisialsAdReady) {
			AndroidAdMob.Client.ShowInterstitialAd ();
			// The next interstitial is requested five seconds after this one is shown. Invoke
			// finds the method by its string name, so renaming LoadInterstitial would silently
			// stop the reload.
			Invoke("LoadInterstitial", 5);
			IsInterstisialsAdReady = false;
		}
	}

	/// <summary>
	/// Random.Range(0, 3) gives 0, 1 or 2, so the ad path runs one time in three while an
	/// interstitial is ready; otherwise the main menu loads at once.
	/// </summary>
	public void ShowInterstitialAdBackToMMenu(){
		//only 1/3
		int ran = Random.Range (0, 3);
		if (ran == 1 && IsInterstisialsAdReady) {
			// The close handler is added only on the ad path; OnInterstitialWasClosed removes it
			// and then loads the main menu, so the menu waits until the ad is closed.
			AndroidAdMob.Client.OnInterstitialClosed += OnInterstitialWasClosed;
			ShowInterstitial ();
		} else {
			Application.LoadLevel("MainMenu");
		}
	}
	public void ShowInterstitialAd(){
		// Delays the show by 0.6 seconds; the ready flag is checked only when ShowInterstitial
		// runs, so nothing shows if no ad has loaded by then.
		Invoke("ShowInterstitial", 0.6f);
	}

	//Rewarded videos
	public void LoadRewardedVideo(){
		print ("RewardedVideoLoaded");
		// Cleared before the request, so isRewardedVideoReady reads false until
		// OnRewardedVideoLoaded fires.
		IsRewardedVideoReady = false;
		Singleton<AndroidAdMobController>.Instance.OnRewardedVideoLoaded += OnRewardedVideoLoaded;
		Singleton<AndroidAdMobController>.Instance.LoadRewardedVideo ();
	}
	public void ShowRewardedVideo(){
		print ("RewardedVideoShowed");
		if (IsRewardedVideoReady) {
			Singleton<AndroidAdMobController>.Instance.OnRewardedVideoAdClosed += OnRewardedVideoClosed;
			Singleton<AndroidAdMobController>.Instance.ShowRewardedVideo ();
			Invoke("LoadRewardedVideo", 5);
			IsRewardedVideoReady = false;
		}
	}

	public void ShowInterstOnQuit(){
		if (IsInterstisialsAdReady) {
			// Quitting waits until the interstitial closes, and with no ready ad the app quits at
			// once; no reload is scheduled on this path.
			AndroidAdMob.Client.OnInterstitialClosed += QuitApp;
			AndroidAdMob.Client.ShowInterstitialAd ();
			IsInterstisialsAdReady = false;
		} else {
			QuitApp ();
		}
	}

	private void QuitApp (){
		Application.Quit ();
	}


	////////////////////////////-----CALLBACKS----/////////////////////////////////
	private void OnInterstitialLoaded(){
		Singleton<AndroidAdMobController>.Instance.OnInterstitialLoaded -= OnInterstitialLoaded;
		Singleton<AndroidAdMobController>.Instance.OnInterstitialFailedLoading -= OnInterstitialFailedLoaded;
		IsInterstisialsAdReady = true;
	}

	private void OnInterstitialFailedLoaded(){
		Singleton<AndroidAdMobController>.Instance.OnInterstitialLoaded -= OnInterstitialLoaded;
		Singleton<AndroidAdMobController>.Instance.OnInterstitialFailedLoading -= OnInterstitialFailedLoaded;
		IsInterstisialsAdReady = false;
		// A failed load is tried again after five seconds, as after a shown ad.
		Invoke("LoadInterstitial", 5);
	}

	private void OnInterstitialWasClosed(){
		AndroidAdMob.Client.OnInterstitialClosed -= OnInterstitialWasClosed;

		Application.LoadLevel("MainMenu");
	}

	//Rewarded videos
	private void OnRewardedVideoLoaded(){
		Singleton<AndroidAdMobController>.Instance.OnRewardedVideoLoaded -= OnRewardedVideoLoaded;
		IsRewardedVideoReady = true;
	}
		
	private void OnRewardedVideoClosed(){
		Singleton<AndroidAdMobController>.Instance.OnRewardedVideoAdClosed -= OnRewardedVideoClosed;
		IsRewardedVideoReady = false;

		// A GameObject named GUI_CONTROLLER with a GameUIController must exist when the video
		// closes; otherwise Find returns null and this line throws.
		GameObject.Find("GUI_CONTROLLER").GetComponent<GameUIController>().gameOverMenuController.LoadSavedFreeGame();
	}
}
