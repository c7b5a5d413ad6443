/*
 * Drives the gameplay NGUI screens (pause menu, pause button area, back-to-menu popup, game-over
 * menu and preloader) and forwards state changes to GUIManagerUGUI and ad display to
 * AdMobController. Both helpers are found by object name in Start, and the pause and resume paths
 * use them directly, so those objects must exist in the scene first. Game-over money and save-me
 * actions go to the assigned GameOverMenu. ShareImage builds a share message from the best score
 * of the current mode.
 */
using UnityEngine;

public class GameUIController : MonoBehaviour {

	private GUIManagerUGUI guiManager;

	public GameOverMenu gameOverMenuController;

	[SerializeField]
	GameObject pauseMenu;
	[SerializeField]
	GameObject botRightAnchor;
	[SerializeField]
	GameObject gameOverMenu;
	[SerializeField]
	GameObject preloaderPanel;

	public UILabel gameOverTextLabel;

	public GameObject timeTrialScale_GO;
	public Transform bikeIcon_T;
	public UISprite flag_1_Sprite;
	public UISprite flag_2_Sprite;
	public UISprite flag_3_Sprite;
	public UISprite flag_4_Sprite;
	public UISprite flag_5_Sprite;
	public UIPlayTween timeTrialGO_PT;
	public UILabel timerLbl;

	public UISprite gameOverMenuBG;
	public UISprite resultBlockBG;

	public GameObject centerAnchor;
	public UILabel PlayerScoreGUI;
	public UILabel speedLbl;
	public UILabel DistanceUILbl;

	public UISprite multiplierBgSprite;
	public UILabel multiplierLabel;

	public GameObject brakesDriftDangeurIcon;

	public AudioSource bgMusicSource;
	public AudioSource bgPauseMusic;

	public GameObject brokenScreenTexture1;
	public GameObject brokenScreenTexture2;
	public GameObject brokenScreenTexture3;

	[SerializeField]
	GameObject goToMainMenuPopup_GO;

	private AdMobController adMobController;

	public UISprite rearUpBtn_Sprite;

	[SerializeField]
	Texture2D shareTexture;

	void Start () {
		guiManager = GameObject.Find ("GUIManager").GetComponent<GUIManagerUGUI> ();
		adMobController = GameObject.Find ("_AdMobController").GetComponent<AdMobController> () as AdMobController;
		// The banner is hidden as gameplay starts and is only shown again while the pause menu is
		// open.
		if (adMobController != null) {
			adMobController.HideBanner ();
		}
	}


	/// <summary>
	/// Pause and resume mirror each other: the pause menu and the bottom-right anchor holding the
	/// pause button swap visibility, and the banner follows the pause menu.
	/// </summary>
	public void PauseBtnOn()
	{
		guiManager.hitGamePlayPause ();

		NGUITools.SetActive (pauseMenu, true);
		NGUITools.SetActive (botRightAnchor, false);

		adMobController.ShowBanner ();
	}

	public void PauseBtnOff()
	{
		guiManager.hitGamePlayResume ();

		NGUITools.SetActive (botRightAnchor, true);
		NGUITools.SetActive (pauseMenu, false);

		adMobController.HideBanner ();
	}

	public void StartGameBtn()
	{
		guiManager.hitMainMenuPlay ();
	}

	public void BackToMainMenuBtn()
	{
		guiManager.hitGamePlayMainMenu ();
	}

	public void ShowBackToMainMenuPopupBtn()
	{
		// The popup pauses play; the No answer resumes and hides it, while the Yes answer only
		// requests the interstitial and leaves the popup up.
		NGUITools.SetActive (goToMainMenuPopup_GO, true);
		guiManager.hitGamePlayPause ();
	}

	public void BackToMainMenuPopupYesBtn()
	{
		if (adMobController != null) {
			adMobController.ShowInterstitialAdBackToMMenu ();
		}
	}

	public void BackToMainMenuPopupNoBtn()
	{
		guiManager.hitGamePlayResume ();
		NGUITools.SetActive (goToMainMenuPopup_GO, false);
	}

	public void SetActivePauseBtn()
	{
		NGUITools.SetActive (botRightAnchor, true);
	}

	public void SetDeactivePauseBtn()
	{
		NGUITools.SetActive (botRightAnchor, false);
	}

	public void SetActiveGameOverMenu() {
        // Invoke runs on scaled game time, so the 1.7 s delay stalls if Time.timeScale is 0 when
        // this is called.
        Invoke("_SetActiveGameOverMenu", 1.7f);
    }

    private void _SetActiveGameOverMenu() {
        NGUITools.SetActive(gameOverMenu, true);
    }

	public void SaveMeMoneyButton()
	{
		gameOverMenuController.SaveMeMoneyBtn ();
	}

	public void ReloadButton()
	{
		guiManager.HitGamePlayReload ();
	}

	public void SaveMeFreeButton()
	{
		gameOverMenuController.SaveMeFreeBtn ();	
	}

	public void SaveEarnedMoney()
	{
		gameOverMenuController.SaveEarnedMoney ();
	}

	public void StartLvlPreloader()
	{
		// Restores normal game speed before showing the preloader, so any time scale left by a
		// pause does not carry into the next load.
		Time.timeScale = 1;
		NGUITools.SetActive(preloaderPanel, true);
	}

	public void ShareImage() {

		int curScore = 0;
		// Example: CurGamenMode "TwoWayMode" reads BestScore_TwoWays; an unmatched or missing mode
		// leaves the score at 0 in the message.
		if (PlayerPrefs.GetString ("CurGamenMode") == "OneWayMode") {
			curScore = PlayerPrefs.GetInt ("BestScore_OneWay");
		} else if (PlayerPrefs.GetString ("CurGamenMode") == "TwoWayMode") {
			curScore = PlayerPrefs.GetInt ("BestScore_TwoWays");
		} else if (PlayerPrefs.GetString ("CurGamenMode") == "PolicePursuitMode") {
			curScore = PlayerPrefs.GetInt ("BestScore_PolicePursuit");
		} else if (PlayerPrefs.GetString ("CurGamenMode") == "TimeTrialMode") {
			curScore = PlayerPrefs.GetInt ("BestScore_TimeTrial");
		}

		print("Check out my best score – " + curScore + "\r\nQuestion is, can you beat it? \r\nhttps://play.google.com/store/apps/details?id=com.AlraVik.highwaytrafficrider");

		// A copy of the assigned texture is handed to the share intent and destroyed after the
		// call returns, leaving the serialized asset untouched.
		Texture2D tempTex = (Texture2D)Instantiate(shareTexture);
		AndroidSocialGate.StartShareIntent("Traffic Rider: Highway Race", "Check out my best score – " + curScore + "\r\nQuestion is, can you beat it? \r\nhttps://play.google.com/store/apps/details?id=com.AlraVik.highwaytrafficrider", tempTex, string.Empty);
		Destroy (tempTex);

    }

	void Update () {
		// Each Escape press, which is the Android back key, requests the back-to-menu interstitial
		// and hides the banner; with no AdMobController, nothing happens.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if (adMobController != null) {
				adMobController.ShowInterstitialAdBackToMMenu ();
				adMobController.HideBanner ();
			}
		}


	}
}
