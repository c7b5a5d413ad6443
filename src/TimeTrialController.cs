/*
 * Runs a five-checkpoint time trial along the negative z axis, from 0 to -15000, with checkpoints
 * every 3000 units. Start reads the chosen bike to set a power level and the first countdown, then
 * schedules the timer block at 1.5 s and the countdown start at 3.5 s. Each Update while Playing
 * moves the route icon, colours the current segment's flag, fires each passed checkpoint once
 * (bonus score, extra time, destination marker moved ahead), and counts the timer down. Reaching
 * -15000 leads to the win screen after a delay; the timer reaching zero leads to the lose screen
 * at once.
 */
using System.Collections.Generic;
using UnityEngine;

public class TimeTrialController : MonoBehaviour {

	[SerializeField] GameObject destinationPointPrefab;
	private GameObject destinationPoint_GO;

	/// <summary>
	/// Negative because the route runs toward negative z, so z / totalDistance gives progress from
	/// 0 at the start to 1 at the finish.
	/// </summary>
	private float totalDistance = -15000.0f;
	private float distanceK_UI = 0.0f; 
	/// <summary>
	/// One-shot flags that make each checkpoint's rewards fire only on the first frame the player
	/// passes it.
	/// </summary>
	private bool is_1_CheckPointComplete = false;
	private bool is_2_CheckPointComplete = false;
	private bool is_3_CheckPointComplete = false;
	private bool is_4_CheckPointComplete = false;
	private bool is_5_CheckPointComplete = false;

	private GameObject player_GO;
	private Transform player_T;
	private PlayerControls playerControls;

	[SerializeField] List<AudioClip> winBgMusicList = new List<AudioClip>();
	AudioClip curWinBgMusic;
	[SerializeField] AudioSource audioSourceCur;
	[SerializeField] AudioSource audioSourceBgMusic;

	private GameUIController gameUIController;

    [SerializeField] AudioClip closeOvertakeSound;

	private GameObject bgMusic;
	private GameObject poolManager;

	/// <summary>
	/// Seconds left on the countdown. Checkpoints add to it, and reaching 0 ends the trial as a
	/// loss.
	/// </summary>
	private float timeToNextCheckpoint;
	/// <summary>
	/// Set from 1 to 5 in Start and used by AddExtraTime to pick a column from each checkpoint's
	/// time table.
	/// </summary>
	private int bikePowerLvl;

	/// <summary>
	/// Both colours use alpha 180/255. Green marks the segment the player is in and white marks all
	/// others.
	/// </summary>
	Color greenColor = new Color(0.0f/255.0f, 223.0f/255.0f, 66.0f/255.0f, 180.0f/255.0f);
	Color whiteColor = new Color(255.0f/255.0f, 255.0f/255.0f, 255.0f/255.0f, 180.0f/255.0f);

	[SerializeField] GameObject goLbl;
	[SerializeField] GameObject addedNextIntervalTimeLabel_R;
	[SerializeField] GameObject addedCheckPointBonusScoreLabel_L;
	[SerializeField] GameObject timeIsUpLabel;

	PlayerScoreUGUI playerScore;

	/// <summary>
	/// False until StartTrial runs 3.5 s after Start, and set false again when time runs out, so
	/// the countdown is frozen outside that window.
	/// </summary>
	bool allowCountTime;

	void Awake () {
		// Placed at z = -3000, the first checkpoint. SetNewCheckPoint then moves it 3000 further
		// each time one is passed.
		destinationPoint_GO = Instantiate (destinationPointPrefab, new Vector3 (0.0f, 0.0f, -3000.0f), Quaternion.identity) as GameObject;
	}

	void Start () {
		player_GO = GameObject.FindGameObjectWithTag ("Player");
		player_T = player_GO.transform;
		playerControls = player_GO.GetComponent <PlayerControls> ();
		playerScore = player_GO.GetComponent <PlayerScoreUGUI> ();

		gameUIController = GameObject.Find ("GUI_CONTROLLER").GetComponent <GameUIController>();
		NGUITools.SetActive (gameUIController.timeTrialScale_GO, true);

		// The integer Range excludes the upper bound, so any index in the list can be picked. The
		// list must not be empty.
		curWinBgMusic = winBgMusicList [UnityEngine.Random.Range (0, winBgMusicList.Count)];
		audioSourceBgMusic.clip = curWinBgMusic;
		audioSourceBgMusic.loop = true;

		audioSourceBgMusic.volume = PlayerPrefs.GetFloat ("MusicSettings");
		audioSourceCur.volume = PlayerPrefs.GetFloat ("MusicSettings");

		// The timer block appears 2 seconds before the countdown starts, and the countdown cannot
		// start before these calls fire.
		Invoke ("ShowTimerBlock", 1.5f);
		Invoke ("StartTrial", 3.5f);

		bgMusic = GameObject.Find ("BgMusic");
		poolManager = GameObject.FindGameObjectWithTag ("PoolManager");

		string curBikeName = PlayerPrefs.GetString ("MotorbikeName");

		// Any name not listed falls back to level 1 with 38 seconds, the same as "Vespa".
		switch (curBikeName) {
			case "Vespa":
				bikePowerLvl = 1;
				timeToNextCheckpoint = 38.0f;
				break;

			case "SUZUKIDR200S":
				bikePowerLvl = 2;
				timeToNextCheckpoint = 35.0f;
				break;

			case "BMW1100R":
				bikePowerLvl = 3;
				timeToNextCheckpoint = 31.0f;
				break;

			case "YamahaYZF750R":
				bikePowerLvl = 4;
				timeToNextCheckpoint = 25.0f;
				break;

			case "HarleyDavidsonNR":
				bikePowerLvl = 5;
				timeToNextCheckpoint = 26.0f;
				break;

			default:
				bikePowerLvl = 1;
				timeToNextCheckpoint = 38.0f;
				break;
		}

		// "F1" shows one decimal place, for example 38.0.
		gameUIController.timerLbl.text = timeToNextCheckpoint.ToString ("F1");
	}

	void Update () {
		
		if (playerControls.CurrentGameState == PlayerControls.GameState.Playing) {
			//Set Bike Icon Position on Route
			distanceK_UI = player_T.position.z/totalDistance;
			// The icon's x runs from -250 to 250. For example, z = -7500 gives progress 0.5 and x
			// = -250 + 500 * 0.5 = 0, the middle of the bar.
			gameUIController.bikeIcon_T.localPosition = new Vector2 (-250.0f + 500.0f * distanceK_UI, -77.89f);

			//Check All CheckPoints and set flags colors
			if (player_T.position.z > -3000.0f) {
				gameUIController.flag_1_Sprite.color = greenColor;
				gameUIController.flag_2_Sprite.color = whiteColor;
				gameUIController.flag_3_Sprite.color = whiteColor;
				gameUIController.flag_4_Sprite.color = whiteColor;
				gameUIController.flag_5_Sprite.color = whiteColor;
			} else if (player_T.position.z <= -3000.0f && player_T.position.z > -6000.0f) {
				gameUIController.flag_1_Sprite.color = whiteColor;
				gameUIController.flag_2_Sprite.color = greenColor;
				gameUIController.flag_3_Sprite.color = whiteColor;
				gameUIController.flag_4_Sprite.color = whiteColor;
				gameUIController.flag_5_Sprite.color = whiteColor;
			} else if (player_T.position.z <= -6000.0f && player_T.position.z > -9000.0f) {
				gameUIController.flag_1_Sprite.color = whiteColor;
				gameUIController.flag_2_Sprite.color = whiteColor;
				gameUIController.flag_3_Sprite.color = greenColor;
				gameUIController.flag_4_Sprite.color = whiteColor;
				gameUIController.flag_5_Sprite.color = whiteColor;
			} else if (player_T.position.z <= -9000.0f && player_T.position.z > -12000.0f) {
				gameUIController.flag_1_Sprite.color = whiteColor;
				gameUIController.flag_2_Sprite.color = whiteColor;
				gameUIController.flag_3_Sprite.color = whiteColor;
				gameUIController.flag_4_Sprite.color = greenColor;
                gameUIController.flag_5_Sprite.color = whiteColor;
            } else if (player_T.position.z <= -12000.0f) {
				gameUIController.flag_1_Sprite.color = whiteColor;
				gameUIController.flag_2_Sprite.color = whiteColor;
				gameUIController.flag_3_Sprite.color = whiteColor;
				gameUIController.flag_4_Sprite.color = whiteColor;
				gameUIController.flag_5_Sprite.color = greenColor;
			}

			//If Bike achive the checkpoints, then show new checkPoint position, added bonus points and time to next interval

			//CheckPoint 1 
			if (!is_1_CheckPointComplete) {
				if (player_T.position.z <= -3000.0f) {
					SetNewCheckPoint ();
					AddBonusPoints("+500");
					// Extra seconds per bike level 1 to 5. For level 3 this checkpoint adds 27
					// seconds.
					AddExtraTime (new int[] { 35, 33, 27, 24, 25 });
					is_1_CheckPointComplete = true;
				}
			}
			
			//CheckPoint 2 
			if (!is_2_CheckPointComplete) {
				if (player_T.position.z <= -6000.0f) {
					SetNewCheckPoint ();
					AddBonusPoints("+1000");
					AddExtraTime (new int[] { 32, 28, 25, 24, 25 });
					is_2_CheckPointComplete = true;
				}
			}

			//CheckPoint 3 
			if (!is_3_CheckPointComplete) {
				if (player_T.position.z <= -9000.0f) {
					SetNewCheckPoint ();
					AddBonusPoints("+1000");
					AddExtraTime (new int[] { 33, 30, 25, 24, 26 });
					is_3_CheckPointComplete = true;
				}
			}

			//CheckPoint 4 
			if (!is_4_CheckPointComplete) {
				if (player_T.position.z <= -12000.0f) {
					SetNewCheckPoint ();
					AddBonusPoints("+2000");
					AddExtraTime (new int[] { 33, 31, 25, 23, 26 });
					is_4_CheckPointComplete = true;
				}
			}

			//CheckPoint 5 
			if (!is_5_CheckPointComplete) {
				// The finish adds no time and moves no marker. PlayerWin sets the state to
				// Stopped, which ends this Update branch on later frames.
				if (player_T.position.z <= -15000.0f) {
					AddBonusPoints("+3000");
					PlayerWin ();
					is_5_CheckPointComplete = true;
				}
			}
				

			if (allowCountTime && playerControls.CurrentGameState != PlayerControls.GameState.Stopped) {
				timeToNextCheckpoint -= Time.deltaTime;
				// The timer is clamped to 0 so the label never shows a negative value.
				// allowCountTime is cleared so the loss path runs only once.
				if (timeToNextCheckpoint <= 0) {
					timeToNextCheckpoint = 0.0f;
					playerControls.CurrentGameState = PlayerControls.GameState.Stopped;
					PlayerLose ();
					allowCountTime = false;
				}

				gameUIController.timerLbl.text = timeToNextCheckpoint.ToString ("F1");
			}
		}
	}

	void LateUpdate () {
		if (playerControls.CurrentGameState == PlayerControls.GameState.Stopped) {
			// LateUpdate runs after the frame's Update calls, so steering and spin are zeroed each
			// frame for as long as the trial is stopped.
			playerControls.HorizontalMoveVal = 0;
			playerControls.CurSpin = 0;
		}
	}

	/// <summary>
	/// Public entry used by AddExtraTime. Any caller can extend the countdown the same way.
	/// </summary>
	public void AddTime (float addedTime) {
		timeToNextCheckpoint += addedTime;
	}

	private void SetNewCheckPoint () {
		// Only z changes; x and y are reset to 0 each time.
		destinationPoint_GO.transform.position = new Vector3 (0.0f, 0.0f, destinationPoint_GO.transform.position.z - 3000.0f);
	}

	void StartTrial () {

		// AddChild creates a copy of the prefab under the center anchor, so each call shows a new
		// label.
		NGUITools.AddChild (gameUIController.centerAnchor, goLbl);
		audioSourceCur.PlayOneShot (closeOvertakeSound);

		allowCountTime = true;
	}

	/// <summary>
	/// Stops the pool manager and the default background music, plays the looping win track chosen
	/// in Start, and shows the win menu 1.5 seconds later through GameOverWin.
	/// </summary>
	void PlayerWin () {
		gameUIController.SetDeactivePauseBtn ();
		Invoke ("GameOverWin", 1.5f);
		poolManager.SetActive (false);
		bgMusic.SetActive (false);
		audioSourceBgMusic.Play ();

		gameUIController.timeTrialGO_PT.Play (false);

		playerControls.CurrentGameState = PlayerControls.GameState.Stopped;
	}

	void GameOverWin () {
		playerControls.TimeTrialWin ();

		gameUIController.gameOverTextLabel.text = "WINNER";
		gameUIController.gameOverTextLabel.fontSize = 75;

		TweenColor blackTween = gameUIController.gameOverMenuBG.GetComponent <TweenColor>();
		Color blackTweenColor = blackTween.to;
		// Only the alpha is replaced; the tween's RGB is kept. The result block background gets
		// alpha 202/255 the same way.
		blackTween.to = new Color (blackTweenColor.r, blackTweenColor.g, blackTweenColor.b, 127.0f/255.0f);
		blackTween.duration = 1.2f;
		blackTweenColor = gameUIController.resultBlockBG.color;
		gameUIController.resultBlockBG.color = new Color (blackTweenColor.r, blackTweenColor.g, blackTweenColor.b, 202.0f/255.0f);
		gameUIController.SetActiveGameOverMenu ();
	}

	/// <summary>
	/// Unlike the win path, the game-over menu is set up at once, with no Invoke delay, before the
	/// "time is up" label is added.
	/// </summary>
	void PlayerLose () {
		gameUIController.SetDeactivePauseBtn ();

		poolManager.SetActive (false);

		gameUIController.timeTrialGO_PT.Play (false);

		playerControls.CurrentGameState = PlayerControls.GameState.Stopped;
		GameOverLose ();

		NGUITools.AddChild (gameUIController.centerAnchor, timeIsUpLabel);
		destinationPoint_GO.SetActive (false);
		audioSourceCur.PlayOneShot (closeOvertakeSound);
	}

	void GameOverLose () {
		// The lose path makes the same TimeTrialWin call as the win path and differs only in the
		// label text and the steps in PlayerLose.
		playerControls.TimeTrialWin ();

		gameUIController.gameOverTextLabel.text = "Time is up";
		gameUIController.gameOverTextLabel.fontSize = 75;

		TweenColor blackTween = gameUIController.gameOverMenuBG.GetComponent <TweenColor>();
		Color blackTweenColor = blackTween.to;
		blackTween.to = new Color (blackTweenColor.r, blackTweenColor.g, blackTweenColor.b, 127.0f/255.0f);
		blackTween.duration = 1.2f;
		blackTweenColor = gameUIController.resultBlockBG.color;
		gameUIController.resultBlockBG.color = new Color (blackTweenColor.r, blackTweenColor.g, blackTweenColor.b, 202.0f/255.0f);
		gameUIController.SetActiveGameOverMenu ();
	}

	void ShowTimerBlock () {
		gameUIController.timeTrialGO_PT.Play (true);
	}

    private void AddBonusPoints(string _bonusPoints) {
        GameObject _bonusLbl = NGUITools.AddChild(gameUIController.centerAnchor, addedCheckPointBonusScoreLabel_L);
        _bonusLbl.GetComponent <UILabel> ().text = _bonusPoints;
        // int.Parse accepts the leading plus sign, so "+500" adds 500. The same string is shown on
        // the label.
        playerScore.AddBonusScore(int.Parse(_bonusPoints));
    }

    private void AddExtraTime(int[] _timesByBikeLvl) {
        GameObject _addedTimeLbl = NGUITools.AddChild(gameUIController.centerAnchor, addedNextIntervalTimeLabel_R);
        // The 1-based power level becomes a 0-based index. For example, level 5 with {35, 33, 27,
        // 24, 25} gives index 4 and 25 seconds. A level outside 1 to the array length uses index
        // 0.
        int _lvlIndex = (bikePowerLvl >= 1 && bikePowerLvl <= _timesByBikeLvl.Length) ? bikePowerLvl - 1 : 0;
        int _extraTime = _timesByBikeLvl[_lvlIndex];
        _addedTimeLbl.GetComponent <UILabel> ().text = _extraTime+"s";
        AddTime(_extraTime);
    }
    
}
