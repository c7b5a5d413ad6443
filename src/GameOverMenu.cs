/*
 * Runs the end-of-run results screen. Start reads the finished run's stats from PlayerPrefs, keeps
 * a copy for the save-me continue, zeroes the stored stats and records a per-mode best score. It
 * then converts the stats into coins and reveals each label in turn with a sound. When the reveal
 * ends it sets allowCountMoney, and FixedUpdate then counts the total coin label up in shrinking
 * steps. The save-me buttons write the copied stats back and reload the current scene, and
 * SaveEarnedMoney adds the computed total to the stored TotalMoney.
 */
using UnityEngine;
using System.Collections;

public class GameOverMenu : MonoBehaviour {

	[SerializeField] private UILabel scoreLbl, distanceLbl, oppositeDirectionTimeLbl, closeOvertakesLbl, policePursuitLbl;
	[SerializeField] private UILabel totalMoneyLbl, distanceMoneyLbl, oppositeDirectionTimeMoneyLbl, closeOvertakesMoneyLbl, policePursuitMoneyLbl;
	[SerializeField] private AudioClip scoreSound, scoreTicSound;
	[SerializeField] private CheckNewChallenges checkNewChallenges;
	[SerializeField] private UIButton saveMeMoneyButton;

	private int score;	// score lbl
	private float distance;	// distance lbl

	private float oppositeDirectionTime; // opposite dir lbl
	private int closeOvertakes;	// close overtake lbl
	private float policePursuitTime;	// police pursuit lbl

	/// <summary>
	/// Coin amounts computed in Start; totalMoney also includes a score share (score × 0.1) that
	/// has no label of its own.
	/// </summary>
	private int totalMoney;
	private int distanceMoney;
	private int oppositeDirectionTimeMoney;
	private int closeOvertakesMoney;
	private int policePursuitTimeMoney;

	/// <summary>
	/// Stats as read before Start zeroes them in PlayerPrefs; SaveMeFunctionality writes these
	/// back.
	/// </summary>
	private int tempStartScore;
	private float tempStartDistance;
	private float tempStartOppositeDirectionTime;
	private int tempStartCloseOvertakes;
	private float tempStartpolicePursuitTime;

	private AudioSource audioSource;
	/// <summary>
	/// Minimum fixed time between count-up ticks in FixedUpdate.
	/// </summary>
	private float countMoneyDelay = 0.04f;
	/// <summary>
	/// Set at the end of Start's reveal; FixedUpdate does nothing until then and clears it when the
	/// count reaches zero.
	/// </summary>
	private bool allowCountMoney;


	[SerializeField] private GameObject botLeftAnchorGameMenu;
	[SerializeField] private GameObject botRightAnchorGameMenu;
	[SerializeField] private GameObject brokenScreen;
	[SerializeField] private GameObject topCenterAnchorGameMenu;
	[SerializeField] private GameObject topLeftAnchorGameMenu;
	[SerializeField] private GameObject topRightAnchorGameMenu;
	[SerializeField] private GameObject poolManager;

	[SerializeField] private GameObject middleButtonsBlock;
	[SerializeField] private GameObject bottomButtonsBlock;

	/// <summary>
	/// Set from CurGamenMode in Start; decides which UI is hidden and when.
	/// </summary>
	private bool isItTimeTrialMode;

	private my_GooglePlayServices myGooglePlayServices;

	[SerializeField] private UIPlayTween noAvailableVideoBlock_PT;


	/// <summary>
	/// Coroutine: the 0.15 s waits between steps stagger the label reveals, each played with
	/// scoreSound.
	/// </summary>
	private IEnumerator Start ()
	{
		audioSource = GetComponent<AudioSource> ();
		// GetFloat returns 0 when the key was never saved, which mutes this source.
		audioSource.volume = PlayerPrefs.GetFloat ("SoundVolSettings");
		myGooglePlayServices = GameObject.Find ("my_GooglePlayServices").GetComponent<my_GooglePlayServices> ();
		// Must run before the reset further down, otherwise the saved copies would all be zero.
		GetStartCollectionsVal ();

		// Each missing stat key falls back to zero.
		if (PlayerPrefs.HasKey ("Distance")) {
			distance = PlayerPrefs.GetFloat ("Distance");
		} else {
			distance = 0.0f;
		}


		if (PlayerPrefs.HasKey ("CurScore")) {
			score = PlayerPrefs.GetInt ("CurScore");
		} else {
			score = 0;
		}


		if (PlayerPrefs.HasKey ("OppositeDirTime")) {
			oppositeDirectionTime = PlayerPrefs.GetFloat ("OppositeDirTime");
		} else {
			oppositeDirectionTime = 0.0f;
		}


		if (PlayerPrefs.HasKey ("CloseOvertakes")) {
			closeOvertakes = PlayerPrefs.GetInt ("CloseOvertakes");
		} else {
			closeOvertakes = 0;
		}


		if (PlayerPrefs.HasKey ("PolicePursuitTime")) {
			policePursuitTime = PlayerPrefs.GetFloat ("PolicePursuitTime");
		} else {
			policePursuitTime = 0.0f;
		}


		// if it's time trial mode
		if (PlayerPrefs.GetString ("CurGamenMode") == "TimeTrialMode") {
			isItTimeTrialMode = true;
			// Time trial hides the middle button block and places the bottom block at local (0,
			// 45).
			NGUITools.SetActive (middleButtonsBlock, false);
			bottomButtonsBlock.transform.localPosition = new Vector2 (0.0f, 45.0f);
		}


		GameObject gameCamera = GameObject.Find ("GameCamera");
		GameObject rearCamera = GameObject.Find ("RearCamera");


		// Save-me for coins is enabled only with at least 1000 stored coins, and disabled when no
		// TotalMoney key exists.
		if (PlayerPrefs.HasKey ("TotalMoney")) {
			if (PlayerPrefs.GetInt ("TotalMoney") < 1000) {
				saveMeMoneyButton.isEnabled = false;
			} else {
				saveMeMoneyButton.isEnabled = true;
			}
		} else {
			saveMeMoneyButton.isEnabled = false;
		}


		ShowChallengesPopup ();

		// Zeroing the stored stats means a plain reload starts from zero; only the save-me path
		// restores the copies.
		PlayerPrefs.SetInt ("CurScore", 0);
		PlayerPrefs.SetFloat ("Distance", 0.0f);
		PlayerPrefs.SetFloat ("OppositeDirTime", 0.0f);
		PlayerPrefs.SetInt ("CloseOvertakes", 0);
		PlayerPrefs.SetFloat ("PolicePursuitTime", 0.0f);


		// Each mode keeps its own best key; the first result in a mode is stored and submitted,
		// after that only a strictly higher score is, so a tie is not resubmitted.
		if (PlayerPrefs.GetString ("CurGamenMode") == "OneWayMode") {
			
			if (PlayerPrefs.HasKey ("BestScore_OneWay")) {
				if (score > PlayerPrefs.GetInt ("BestScore_OneWay")) {
					PlayerPrefs.SetInt ("BestScore_OneWay", score);
					my_GooglePlayServices.SubmitScore (score);
				}
			} else {
				PlayerPrefs.SetInt ("BestScore_OneWay", score);
				my_GooglePlayServices.SubmitScore (score);
			}


		} else if (PlayerPrefs.GetString ("CurGamenMode") == "TwoWayMode") {
			
			if (PlayerPrefs.HasKey ("BestScore_TwoWays")) {
				if (score > PlayerPrefs.GetInt ("BestScore_TwoWays")) {
					PlayerPrefs.SetInt ("BestScore_TwoWays", score);
					my_GooglePlayServices.SubmitScore (score);
				}
			} else {
				PlayerPrefs.SetInt ("BestScore_TwoWays", score);
				my_GooglePlayServices.SubmitScore (score);
			}


		} else if (PlayerPrefs.GetString ("CurGamenMode") == "PolicePursuitMode") {

			if (PlayerPrefs.HasKey ("BestScore_PolicePursuit")) {
				if (score > PlayerPrefs.GetInt ("BestScore_PolicePursuit")) {
					PlayerPrefs.SetInt ("BestScore_PolicePursuit", score);
					my_GooglePlayServices.SubmitScore (score);
				}
			} else {
				PlayerPrefs.SetInt ("BestScore_PolicePursuit", score);
				my_GooglePlayServices.SubmitScore (score);
			}


		} else if (PlayerPrefs.GetString ("CurGamenMode") == "TimeTrialMode") {
			
			if (PlayerPrefs.HasKey ("BestScore_TimeTrial")) {
				if (score > PlayerPrefs.GetInt ("BestScore_TimeTrial")) {
					PlayerPrefs.SetInt ("BestScore_TimeTrial", score);
					my_GooglePlayServices.SubmitScore (score);
				}
			} else {
				PlayerPrefs.SetInt ("BestScore_TimeTrial", score);
				my_GooglePlayServices.SubmitScore (score);
			}

		}


		scoreLbl.text = score.ToString ();
		// Example: score 1234, distance 5000, opposite time 10.2, overtakes 3 and pursuit 4 give
		// 123 + 75 + 15 + 24 + 12 = 249 coins.
		int moneyForScore = Mathf.RoundToInt (score * 0.1f);
		distanceMoney =  Mathf.RoundToInt (distance * 0.015f);
		oppositeDirectionTimeMoney = Mathf.RoundToInt (oppositeDirectionTime * 1.5f);
		closeOvertakesMoney = Mathf.RoundToInt (closeOvertakes * 8.0f);
		policePursuitTimeMoney = Mathf.RoundToInt (policePursuitTime * 3.0f);
		totalMoney = moneyForScore + distanceMoney + oppositeDirectionTimeMoney + closeOvertakesMoney + policePursuitTimeMoney;


		// In time trial the HUD anchors are hidden at once; in other modes the same hiding waits
		// until after the third reveal, together with switching off the cameras.
		if (isItTimeTrialMode) {
			NGUITools.SetActive (botLeftAnchorGameMenu, false);
			NGUITools.SetActive (botRightAnchorGameMenu, false);
			NGUITools.SetActive (brokenScreen, false);
			NGUITools.SetActive (topCenterAnchorGameMenu, false);
			NGUITools.SetActive (topLeftAnchorGameMenu, false);
			NGUITools.SetActive (topRightAnchorGameMenu, false);
		}


		yield return new WaitForSeconds (0.15f);
		// Distance is shown divided by 1000 with one decimal, e.g. 5000 gives 5.0.
		distanceLbl.text = (distance * 0.001f).ToString ("F1");
		audioSource.PlayOneShot (scoreSound);


		yield return new WaitForSeconds (0.15f);
		if (oppositeDirectionTime > 0.0f) {
			oppositeDirectionTimeLbl.text = oppositeDirectionTime.ToString ("F1");
		} else {
			// A zero value shows a dash instead of a number.
			oppositeDirectionTimeLbl.text = "-";
		}
		audioSource.PlayOneShot (scoreSound);


		yield return new WaitForSeconds (0.15f);
		if (closeOvertakes > 0) {
			closeOvertakesLbl.text = closeOvertakes.ToString ();
		} else {
			closeOvertakesLbl.text = "-";
		}
		audioSource.PlayOneShot (scoreSound);

		// if it's not time attack
		if (!isItTimeTrialMode) {
			// Outside time trial the game camera is switched off and the rear camera, if one was
			// found, deactivated.
			gameCamera.GetComponent<Camera> ().enabled = false;

			if (rearCamera) {
				rearCamera.SetActive (false);
			}

			NGUITools.SetActive (botLeftAnchorGameMenu, false);
			NGUITools.SetActive (botRightAnchorGameMenu, false);
			NGUITools.SetActive (brokenScreen, false);
			NGUITools.SetActive (topCenterAnchorGameMenu, false);
			NGUITools.SetActive (topLeftAnchorGameMenu, false);
			NGUITools.SetActive (topRightAnchorGameMenu, false);
		}

		// The pool manager is deactivated in every mode.
		poolManager.SetActive (false);


		yield return new WaitForSeconds (0.15f);
		if (policePursuitTime > 0.0f) {
			policePursuitLbl.text = policePursuitTime.ToString ("F1");
		} else {
			policePursuitLbl.text = "-";
		}
		audioSource.PlayOneShot (scoreSound);


		yield return new WaitForSeconds (0.15f);
		distanceMoneyLbl.text = distanceMoney.ToString ();
		audioSource.PlayOneShot (scoreSound);


		yield return new WaitForSeconds (0.15f);
		oppositeDirectionTimeMoneyLbl.text = oppositeDirectionTimeMoney.ToString ();
		audioSource.PlayOneShot (scoreSound);


		yield return new WaitForSeconds (0.15f);
		closeOvertakesMoneyLbl.text = closeOvertakesMoney.ToString ();
		audioSource.PlayOneShot (scoreSound);


		yield return new WaitForSeconds (0.15f);
		policePursuitMoneyLbl.text = policePursuitTimeMoney.ToString ();
		audioSource.PlayOneShot (scoreSound);


		// Hands over to FixedUpdate, which starts counting the total on its next step.
		allowCountMoney = true;
		yield return new WaitForSeconds (0.15f);
	}


	public void OpenSaveMeFreeLoaderPanel ()
	{
	}





	/// <summary>
	/// Shows the rewarded video when AdMobController reports one ready; otherwise plays the
	/// no-video tween forward, but only if that block isn't already active and enabled, so repeated
	/// taps don't restart it.
	/// </summary>
	public void SaveMeFreeBtn ()
	{
		AdMobController adMobController = GameObject.Find ("_AdMobController").GetComponent<AdMobController>();

		if (!adMobController.isRewardedVideoReady)
		{
			if (noAvailableVideoBlock_PT.isActiveAndEnabled == false)
			{
				noAvailableVideoBlock_PT.Play (true);
			}
		} else {
			adMobController.ShowRewardedVideo ();
		}
	}




	/// <summary>
	/// Restores the stats copied in Start, then reloads the current scene.
	/// </summary>
	public void LoadSavedFreeGame ()
	{
		SaveMeFunctionality ();
		Application.LoadLevel (Application.loadedLevelName);
	}


	private void ShowChallengesPopup ()
	{
		checkNewChallenges.CheckChallenges ();
	}





	/// <summary>
	/// Reads the same keys Start reads; GetInt and GetFloat give zero for missing keys.
	/// </summary>
	private void GetStartCollectionsVal ()
	{
		tempStartScore =  PlayerPrefs.GetInt ("CurScore");
		tempStartDistance =  PlayerPrefs.GetFloat ("Distance");
		tempStartOppositeDirectionTime = PlayerPrefs.GetFloat ("OppositeDirTime");
		tempStartCloseOvertakes = PlayerPrefs.GetInt ("CloseOvertakes");
		tempStartpolicePursuitTime = PlayerPrefs.GetFloat ("PolicePursuitTime");
	}



	/// <summary>
	/// Charges 1500 coins: below that nothing happens; otherwise the stats are restored, the
	/// balance reduced by 1500 and the scene reloaded.
	/// </summary>
	public void SaveMeMoneyBtn ()
	{
		if (PlayerPrefs.GetInt ("TotalMoney") >= 1500) {
			SaveMeFunctionality ();

			int curTotalMoney = PlayerPrefs.GetInt ("TotalMoney");
			curTotalMoney = curTotalMoney - 1500;
			PlayerPrefs.SetInt ("TotalMoney", curTotalMoney);

			Application.LoadLevel (Application.loadedLevelName);
		}
	}


	/// <summary>
	/// Writes the copies from GetStartCollectionsVal back under the keys Start zeroed.
	/// </summary>
	public void SaveMeFunctionality ()
	{
		// score
		PlayerPrefs.SetInt ("CurScore", tempStartScore);

		// distance
		PlayerPrefs.SetFloat ("Distance", tempStartDistance);

		// opposite dir time
		PlayerPrefs.SetFloat ("OppositeDirTime", tempStartOppositeDirectionTime);

		// close overtakes
		PlayerPrefs.SetInt ("CloseOvertakes", tempStartCloseOvertakes);

		// police pursuite time
		PlayerPrefs.SetFloat ("PolicePursuitTime", tempStartpolicePursuitTime);
	}





	/*
	 * 
	 * count money
	 * 
	 */
	private int totalMoneyForCount;
	private bool isTotalMoneyForCountSetted;
	private float nextIterationTime;

	/// <summary>
	/// Counts down a remaining amount while the label shows totalMoney minus it, so the label
	/// climbs toward totalMoney in big steps first and small ones near the end.
	/// </summary>
	private void FixedUpdate() {

		// Copies the total only once, on the first step after the reveal allows counting.
		if ( !isTotalMoneyForCountSetted && allowCountMoney ) {
			totalMoneyForCount = totalMoney;
			isTotalMoneyForCountSetted = true;
		}


		// Ticks at most once per fixed step and no sooner than countMoneyDelay after the previous
		// tick.
		if (Time.fixedTime > nextIterationTime && allowCountMoney) {
			
			if (totalMoneyForCount > 0) {
				// Example: 130 goes 90, 75, 60, 45, 30, 15, 10, 5, 0, so the label reads 40, 55,
				// 70, 85, 100, 115, 120, 125, 130.
				if (totalMoneyForCount > 2000) {
					totalMoneyForCount = totalMoneyForCount - 800;


				} else if (totalMoneyForCount > 1000 && totalMoneyForCount <= 2000) {
					totalMoneyForCount = totalMoneyForCount - 300;


				} else if (totalMoneyForCount > 100 && totalMoneyForCount <= 1000) {
					totalMoneyForCount = totalMoneyForCount - 40;


				} else if (totalMoneyForCount > 20 && totalMoneyForCount <= 100) {
					totalMoneyForCount = totalMoneyForCount - 15;


				} else if (totalMoneyForCount <= 20) {
					totalMoneyForCount = totalMoneyForCount - 5;
				}


			} else if (totalMoneyForCount <= 0) {
				totalMoneyForCount = 0;
			}
			
			// Reaching exactly zero stops counting; a total of 0 stops on the first tick and shows
			// 0.
			if (totalMoneyForCount == 0) {
				allowCountMoney = false;
			}


			totalMoneyLbl.text = (totalMoney - totalMoneyForCount).ToString ();
			audioSource.PlayOneShot (scoreTicSound);


			nextIterationTime = Time.fixedTime + countMoneyDelay;
		} // end of if -- time fixed update



	}





	/// <summary>
	/// Adds the full computed total to the stored balance; each call adds it again, and before
	/// Start has computed it the total is zero.
	/// </summary>
	public void SaveEarnedMoney ()
	{
		int curMoneyCount = PlayerPrefs.GetInt ("TotalMoney");
		curMoneyCount = curMoneyCount + totalMoney;
		PlayerPrefs.SetInt ("TotalMoney", curMoneyCount);

	}
}
