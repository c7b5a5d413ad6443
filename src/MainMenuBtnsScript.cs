/*
 * Forwards main-menu button and slider callbacks to a MainMenuUIController that Start looks up by
 * name, and to billing, ad and leaderboard components that are found by name on each call.
 * Navigation buttons go through Invoke with a short delay into private underscore methods that are
 * named by string, so renaming one of those breaks it without a compile error. Settings handlers
 * save the chosen value in PlayerPrefs and then apply it. Start must run before any forwarding
 * call, because UI_CONTROLLER is null until then.
 */
using UnityEngine;

public class MainMenuBtnsScript : MonoBehaviour {
	
	private MainMenuUIController UI_CONTROLLER;
	/// <summary>
	/// Delay in seconds before a delayed navigation method runs; Invoke uses scaled time, so a
	/// Time.timeScale of zero holds the call back.
	/// </summary>
	float buttonPressDelay = 0.1f;
	// Use this for initialization
	void Start () {
		// If no object named MainMenuController exists, Find returns null and this line throws.
		UI_CONTROLLER = GameObject.Find ("MainMenuController").GetComponent<MainMenuUIController> ();
	}
	
	public void LocationBtn ()
	{
		UI_CONTROLLER.ShowLocationMenu ();
	}
	
	public void BackBtnToMenu ()
	{
		// The string must match the private method name exactly; Invoke resolves it by name at run
		// time.
		Invoke ("_BackBtnToMenu", buttonPressDelay);
	}
	
	void _BackBtnToMenu ()
	{
		UI_CONTROLLER.ShowMainMenu ();
	}
	
	public void SettingsBtn ()
	{
		Invoke ("_SettingsBtn", buttonPressDelay);
	}
	
	void _SettingsBtn ()
	{
		UI_CONTROLLER.ShowSettingsMenu ();
	}
	
	public void ChooseOneWayMode ()
	{
		UI_CONTROLLER.ChooseOneWayMode ();
	}
	
	public void ChooseTwoWayMode ()
	{
		UI_CONTROLLER.ChooseTwoWayMode ();
	}
	
	public void ChoosePolicePursuitMode ()
	{
		UI_CONTROLLER.ChoosePolicePursuitMode ();
	}
	
	public void ChooseTimeTrialMode ()
	{
		UI_CONTROLLER.ChooseTimeTrialMode ();
	}
	
	public void ChooseHighwayModeBtn ()
	{
		UI_CONTROLLER.ChooseHighwayModeBtn ();
	}
	
	public void ChooseDesertModeBtn ()
	{
		UI_CONTROLLER.ChooseDesertModeBtn ();
	}
	
	public void ChooseCityModeBtn ()
	{
		UI_CONTROLLER.ChooseCityModeBtn ();
	}
	
	public void StartGame ()
	{
		// Zeroes the per-run stats before the preloader shows, so the next run does not start from
		// the last run's totals.
		PlayerPrefs.SetFloat ("Distance", 0);
		PlayerPrefs.SetInt ("CurScore", 0);
		PlayerPrefs.SetFloat ("OppositeDirTime", 0);
		PlayerPrefs.SetInt ("CloseOvertakes", 0);
		PlayerPrefs.SetFloat ("PolicePursuitTime", 0);
		UI_CONTROLLER.ShowPreloaderPanel ();
	}
	
	public void StoreBtn ()
	{
		Invoke ("_StoreBtn", buttonPressDelay);
	}
	
	void _StoreBtn ()
	{
		UI_CONTROLLER.ShowStoreMenu ();
	}
	
	public void InfoPageBtn ()
	{
		Invoke ("_InfoPageBtn", buttonPressDelay);
	}
	
	void _InfoPageBtn ()
	{
		UI_CONTROLLER.ShowInfoPageMenu ();
	}
	
	public void ShowPrivacyPolicyPageMenu ()
	{
		Invoke ("_ShowPrivacyPolicyPageMenu", buttonPressDelay);
	}
	
	void _ShowPrivacyPolicyPageMenu ()
	{
		UI_CONTROLLER.ShowPrivacyPolicyPageMenu ();
	}
	
	public void GaragesBtn ()
	{
		Invoke ("_GaragesBtn", buttonPressDelay);
	}
	
	void _GaragesBtn ()
	{
		UI_CONTROLLER.ShowGarageMenu ();
	}
	
	public void SetLowGraphicsSettings ()
	{
		// The stored int equals the quality level index (0, 1 or 2), so a saved value can be
		// passed straight back to SetQualityLevel.
		PlayerPrefs.SetInt ("GraphicsSettings", 0);
		QualitySettings.SetQualityLevel (0);
		UI_CONTROLLER.SetLowVideoCheckbox();
	}
	
	public void SetMediumGraphicsSettings ()
	{
		PlayerPrefs.SetInt ("GraphicsSettings", 1);
		QualitySettings.SetQualityLevel (1);
		UI_CONTROLLER.SetMediumVideoCheckbox();
	}
	
	public void SetHighGraphicsSettings ()
	{
		PlayerPrefs.SetInt ("GraphicsSettings", 2);
		QualitySettings.SetQualityLevel (2);
		UI_CONTROLLER.SetHighVideoCheckbox();
	}
	
	public void SetSunLensFlareSettings ()
	{
		UI_CONTROLLER.SetSunLensFlareCheckbox();
	}
	
	public void AudioSlider ()
	{
		// Reads the UISlider on this same object, so this handler only works on the slider's own
		// GameObject; the value goes to prefs and to the volume of the object named AudioSource.
		float sliderValue = gameObject.GetComponent <UISlider>().value;
		PlayerPrefs.SetFloat ("MusicSettings", sliderValue);
		GameObject.Find ("AudioSource").GetComponent<AudioSource>().volume = sliderValue;
	}
	
	public void SoundSlider ()
	{
		// Unlike the music slider, this sets the global AudioListener volume, which scales every
		// sound heard, including the music source.
		float sliderValue = gameObject.GetComponent <UISlider>().value;
		PlayerPrefs.SetFloat ("SoundVolSettings", sliderValue);
		GameObject.Find("MainMenuController").GetComponent<MainMenuUIController>().ChangeMainMenuSoundVolume(sliderValue);
		AudioListener.volume = sliderValue;
	}
	
	public void BuySmallPackageBtn ()
	{	
		// The billing controller is looked up on every press instead of being cached, so it only
		// has to exist when the button is used.
		GameObject.Find("_BILLING_CONTROLLER").GetComponent<BillingControler>().BuySmallPackage ();
	}
	public void BuyMediumPackageBtn ()
	{
		GameObject.Find("_BILLING_CONTROLLER").GetComponent<BillingControler>().BuyMediumPackage();	
	}
	public void BuyLargePackageBtn ()
	{
		GameObject.Find("_BILLING_CONTROLLER").GetComponent<BillingControler>().BuyLargePackage();	
	}
	public void BuyHugePackageBtn ()
	{
		GameObject.Find("_BILLING_CONTROLLER").GetComponent<BillingControler>().BuyHugePackage();	
	}
	
	public void RestorePurchasesBtn ()
	{
		GameObject.Find("_BILLING_CONTROLLER").GetComponent<BillingControler>().RESTORE_PURCHASES();
	}
	
	public void PrivatePolicyBtn ()
	{
		Application.OpenURL("https://sites.google.com/view/galviza/privacy-policy/traffic-rider-highway-race");
	}
	
	public void FeedbackBtn ()
	{
		Application.OpenURL("https://sites.google.com/view/galviza/");
	}
	
	public void UnlockDesertMode ()
	{
		UI_CONTROLLER.UnlockDesertMode();
	}
	
	public void UnlockCityMode ()
	{
		UI_CONTROLLER.UnlockCityMode();
	}
	
	public void ChooseNextBike ()
	{
		UI_CONTROLLER.ChooseNextBike();
	}
	
	public void ChoosePreviousBike ()
	{
		UI_CONTROLLER.ChoosePreviousBike();
	}
	
	public void QuitGame ()
	{
		// Quitting is handed to the ad controller's method; nothing in this class calls
		// Application.Quit.
		GameObject.Find("_AdMobController").GetComponent<AdMobController>().ShowInterstOnQuit();
	}
	
	void OnEnable(){
		// OnEnable runs on every activation and can run before Start, so UI_CONTROLLER may still
		// be null here, which is why the controller is found directly; only the object with this
		// exact name refreshes the lens flare state.
		if(gameObject.name == "ShowSunLensFlareCheckbox"){
			GameObject.Find("MainMenuController").GetComponent<MainMenuUIController>().CheckLensFlareSettings();
		}
	}
	
	public void BuySUZUKIDR200S ()
	{
		// The string key is passed unchanged to BuyMotorbike and must match the key that method
		// expects.
		UI_CONTROLLER.BuyMotorbike("SUZUKIDR200S");
	}
	public void BuyBMW1100R ()
	{
		UI_CONTROLLER.BuyMotorbike("BMW1100R");	
	}
	public void BuyYamahaYZF750R ()
	{
		UI_CONTROLLER.BuyMotorbike("YamahaYZF750R");	
	}
	
	public void BuyHarleyDavidsonNR ()
	{
		UI_CONTROLLER.BuyMotorbike("HarleyDavidsonNR");	
	}
	
	public void TwitterBtn ()
	{
		Application.OpenURL("https://twitter.com/GalviZaStud");
	}
	
	public void FacebookBtn ()
	{
		Application.OpenURL("https://www.facebook.com/Galvizastudio/");
	}
	
	public void RateUsBtn ()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.GalviZaStudio.highwaytrafficrider");
		// Stores 1 only after the store page is opened; the Not Now button below hides the panel
		// without setting this flag.
		PlayerPrefs.SetInt("RateUsWasPressed", 1);
		UI_CONTROLLER.CloseRateUsPanel();
	}
	
	public void NotNowRateUsBtn ()
	{
		UI_CONTROLLER.HideRateUsPanel();
	}
	
	public void MoreGamesBtn ()
	{
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Game+Studio");
	}

	public void ShowLeaderboardeBtn ()
	{
		GameObject.Find ("my_GooglePlayServices").GetComponent<my_GooglePlayServices> ().ShowLeaderboardsUI ();
	}
}
