/*
 * Tracks one run's score and distance and shows them, the speed and a score multiplier through the
 * GameUIController on GUI_CONTROLLER. Start takes the score and distance carried in PlayerPrefs,
 * zeroes the stored copies and reads the game mode. Each physics step while playing rebuilds the
 * multiplier from speed, rear-up and position or pursuit, adds a point at intervals that shrink as
 * the multiplier grows, and adds distance. On Dead or Stopped, score, distance and two timers are
 * written back to PlayerPrefs once, and AddBonusScore lets other code add multiplied points.
 */
using UnityEngine;

public class PlayerScoreUGUI : MonoBehaviour {
	private int CurrentPlayerScore;
	[SerializeField] private PlayerControls playerControls;
	/// <summary>
	/// Holds a GameModeType value as an int; Start overwrites it and falls back to OneWayMode for
	/// an unknown string.
	/// </summary>
	private int typeOfGameMode = 1;
	private float Distance;
	private float oppositeDirectionTime = 0;
	private float policePursuitTime = 0;
	private bool isAllValsSavedToPlPrefs;
	/// <summary>
	/// The green pair is shown at a multiplier of 2 and the red pair at 4 or more.
	/// </summary>
	private Color greenColorMultBg = new Color(8 / 255f, 234 / 255f, 0 / 255f);
	private Color greenColorMultLbl = new Color(2 / 255f, 75 / 255f, 0 / 255f);
	private Color redColorMultBg = new Color(234 / 255f, 0 / 255f, 0 / 255f);
	private Color redColorMultLbl = new Color(137 / 255f, 10 / 255f, 10 / 255f);
	private int multiplier_k = 1;

	/// <summary>
	/// Base seconds between one-point ticks, divided by the multiplier, so at ×4 a tick may come
	/// every 0.05 s.
	/// </summary>
	private float scoreCountDelay = 0.2f;
	/// <summary>
	/// Time.fixedTime after which the next tick may land; it starts at 0, so the first playing step
	/// at speed scores at once.
	/// </summary>
	private float scoreCountNextIteration;

	private GameUIController gameUIController;

	public int playerScore() {
		return CurrentPlayerScore;
	}

	public float playerDistance() {
		return Distance;
	}

	public int Multiplier_k { get { return multiplier_k; } }
	// Use this for initialization
	private void Awake() {
		// Looked up in Awake so it is ready before Start and FixedUpdate; it throws if no object
		// with that name exists.
		gameUIController = GameObject.Find("GUI_CONTROLLER").GetComponent<GameUIController>();
	}
	private void Start() {
		// Each stored value is read and then zeroed, so a carried score or distance feeds only one
		// Start.
		Distance = PlayerPrefs.GetFloat("Distance");
		PlayerPrefs.SetFloat("Distance", 0);
		CurrentPlayerScore = PlayerPrefs.GetInt("CurScore");
		PlayerPrefs.SetInt("CurScore", 0);

		string curGameMode = PlayerPrefs.GetString("CurGamenMode");
		switch (curGameMode)
		{
			case "OneWayMode":
				typeOfGameMode = (int)GameModeType.OneWayMode;
				break;
			case "TwoWayMode":
				typeOfGameMode = (int)GameModeType.TwoWayMode;
				break;
			case "PolicePursuitMode":
				typeOfGameMode = (int)GameModeType.PolicePursuitMode;
				break;
			case "TimeTrialMode":
				typeOfGameMode = (int)GameModeType.TimeTrialMode;
				break;
			default:
				typeOfGameMode = (int)GameModeType.OneWayMode;
				break;
		}
	}

	/// <summary>
	/// The bonus is scaled by the multiplier of the latest physics step, e.g. 50 at ×4 adds 200.
	/// </summary>
	public void AddBonusScore(int addedScore) {
		CurrentPlayerScore += addedScore * multiplier_k;
	}

	private void FixedUpdate() {
		//COUNT DISTANCE AND SCORE
		if (playerControls.CurrentGameState == PlayerControls.GameState.Playing)
		{
			// count multiplier
			#region multiplier_logics
			if (typeOfGameMode == (int)GameModeType.TwoWayMode)
			{

				// Each condition doubles the value (right side of x = 0, speed 100 or more,
				// rear-up), giving 1, 2, 4 or 8.
				multiplier_k = 1;

				if (playerControls.transform.position.x > 0)
					multiplier_k *= 2;

				if (playerControls.curSpeedMetric >= 100)
					multiplier_k *= 2;

				if (playerControls.isRearUpActive)
					multiplier_k *= 2;

				// At ×1 the badge hides; above that it shows only at speed 40 or more, and below
				// 40 it keeps its previous visibility.
				if (multiplier_k == 1)
				{
					NGUITools.SetActive(gameUIController.multiplierBgSprite.gameObject, false);
				}
				else if (playerControls.curSpeedMetric >= 40)
				{
					NGUITools.SetActive(gameUIController.multiplierBgSprite.gameObject, true);

					if (multiplier_k == 2)
					{
						gameUIController.multiplierLabel.color = greenColorMultLbl;
						gameUIController.multiplierBgSprite.color = greenColorMultBg;
					}
					else if (multiplier_k >= 4)
					{
						gameUIController.multiplierLabel.color = redColorMultLbl;
						gameUIController.multiplierBgSprite.color = redColorMultBg;
					}

					// Because x > 0 already makes the multiplier at least 2, this time grows only
					// at speed 40 or more.
					if (playerControls.transform.position.x > 0)
						oppositeDirectionTime += Time.fixedDeltaTime;
				}


				gameUIController.multiplierLabel.text = multiplier_k.ToString();

			}
			else if (typeOfGameMode == (int)GameModeType.OneWayMode)
			{
				// Same as the two-way rule without the position factor, so the values are 1, 2 or
				// 4.
				multiplier_k = 1;
				if (playerControls.curSpeedMetric >= 100)
					multiplier_k *= 2;

				if (playerControls.isRearUpActive)
					multiplier_k *= 2;

				if (multiplier_k == 1)
				{
					NGUITools.SetActive(gameUIController.multiplierBgSprite.gameObject, false);
				}
				else if (playerControls.curSpeedMetric >= 40)
				{
					NGUITools.SetActive(gameUIController.multiplierBgSprite.gameObject, true);

					if (multiplier_k == 2)
					{
						gameUIController.multiplierLabel.color = greenColorMultLbl;
						gameUIController.multiplierBgSprite.color = greenColorMultBg;
					}
					else if (multiplier_k >= 4)
					{
						gameUIController.multiplierLabel.color = redColorMultLbl;
						gameUIController.multiplierBgSprite.color = redColorMultBg;
					}
				}



				gameUIController.multiplierLabel.text = multiplier_k.ToString();
			}
			else if (typeOfGameMode == (int)GameModeType.PolicePursuitMode)
			{
				multiplier_k = 1;

				if (playerControls.curSpeedMetric >= 100)
					multiplier_k *= 2;

				if (playerControls.isRearUpActive)
					multiplier_k *= 2;

				// Pursuit adds 6 after the doublings, giving 7, 8 or 10, all of which show red.
				if (playerControls.PursuitActive)
					multiplier_k += 6;

				if (multiplier_k == 1)
				{
					NGUITools.SetActive(gameUIController.multiplierBgSprite.gameObject, false);
				}
				else
				{
					if (playerControls.curSpeedMetric >= 40)
					{
						NGUITools.SetActive(gameUIController.multiplierBgSprite.gameObject, true);

						if (multiplier_k == 2)
						{
							gameUIController.multiplierLabel.color = greenColorMultLbl;
							gameUIController.multiplierBgSprite.color = greenColorMultBg;
						}
						else if (multiplier_k >= 4)
						{
							gameUIController.multiplierLabel.color = redColorMultLbl;
							gameUIController.multiplierBgSprite.color = redColorMultBg;
						}
					}

					// Pursuit time grows whenever pursuit is active, even below speed 40, since
					// the multiplier is then at least 7.
					if (playerControls.PursuitActive)
						policePursuitTime += Time.fixedDeltaTime;
				}


				gameUIController.multiplierLabel.text = multiplier_k.ToString();
			}
			#endregion


			// At ×2 the delay is 0.1 s, so about ten points a second while speed stays at 40 or
			// more.
			if (playerControls.curSpeedMetric >= 40 && Time.fixedTime > scoreCountNextIteration)
			{
				CurrentPlayerScore++;
				scoreCountNextIteration = Time.fixedTime + scoreCountDelay / multiplier_k;
			}

			// Distance grows by speed times step length; the label shows a thousandth of it, e.g.
			// 2500 as 2.5.
			Distance += playerControls.curSpeedMetric * Time.fixedDeltaTime;
			gameUIController.DistanceUILbl.text = (Distance * 0.001f).ToString("F1");


			gameUIController.PlayerScoreGUI.text = CurrentPlayerScore.ToString();
			// Cleared on every playing step so the next Dead or Stopped state saves exactly once.
			isAllValsSavedToPlPrefs = false;
		}
		// The speed label refreshes on every step, whatever the game state.
		gameUIController.speedLbl.text = playerControls.curSpeedMetric.ToString("F0");


		// The flag starts false, so a Stopped state before play also writes the loaded values back
		// once.
		if (playerControls.CurrentGameState == PlayerControls.GameState.Dead || playerControls.CurrentGameState == PlayerControls.GameState.Stopped)
		{
			if (!isAllValsSavedToPlPrefs)
			{
				PlayerPrefs.SetInt("CurScore", CurrentPlayerScore);
				PlayerPrefs.SetFloat("Distance", Distance);

				PlayerPrefs.SetFloat("OppositeDirTime", oppositeDirectionTime);
				PlayerPrefs.SetFloat("PolicePursuitTime", policePursuitTime);

				isAllValsSavedToPlPrefs = true;
			}
		}

	}
}
