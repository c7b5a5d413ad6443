/*
 * On trigger contact with a car other than the police car, while the player uses metric units at
 * 100 or more, counts a close overtake. It spawns a side label under the center anchor and awards
 * 50 bonus score, or 0.1 s in time trial.
 */
using UnityEngine;

public class MultiplierScoreTrigger : MonoBehaviour {

	[SerializeField] private PlayerControls playerControls;
	[SerializeField] private PlayerScoreUGUI playerScore;
	[SerializeField] private GameObject closeOvertakeAddScoreLabel_L, closeOvertakeAddScoreLabel_R;
	private GameUIController gameUIController;
	private TimeTrialController timeTrialController;
	private bool isItTimeTrialMode;

	void Start ()
	{
		gameUIController = GameObject.Find ("GUI_CONTROLLER").GetComponent<GameUIController> ();

		// The time trial controller is looked up only in that mode and used only in its branches.
		if (PlayerPrefs.GetString ("CurGamenMode") == "TimeTrialMode") {
			isItTimeTrialMode = true;
			timeTrialController = GameObject.Find ("TimeTrialController").GetComponent<TimeTrialController> ();
		}
	}

	void OnTriggerEnter (Collider col)
	{
		// With isMetricSystem false nothing at all happens on contact.
		if (playerControls.isMetricSystem) {
			if (playerControls.curSpeedMetric >= 100.0f) {
				
				if (col.tag == "Car" && col.name != "Car_Police" ) {

					playerControls.AddCloseOvertacke ();

					// A car at greater world x than this trigger uses the _L label prefab,
					// otherwise the _R one.
					if (col.transform.position.x > transform.position.x) {
						// add score label
						GameObject closeOvertakeAddScore_L = NGUITools.AddChild (gameUIController.centerAnchor, closeOvertakeAddScoreLabel_L);
						
						// if it's not time trial - show bonus score, else bonus time
						if (!isItTimeTrialMode) {
							// Shows 50 × Multiplier_k, e.g. 150 at multiplier 3, while
							// AddBonusScore below receives 50.
							closeOvertakeAddScore_L.GetComponent<UILabel>().text = (50 * playerScore.Multiplier_k).ToString();
						} else {
							closeOvertakeAddScore_L.GetComponent<UILabel>().text = "0.1s";
						}

					} else {
						// add score label
						GameObject closeOvertakeAddScore_R = NGUITools.AddChild (gameUIController.centerAnchor, closeOvertakeAddScoreLabel_R);
						
						// if it's not time trial - show bonus score, else bonus time
						if (!isItTimeTrialMode) {
							closeOvertakeAddScore_R.GetComponent<UILabel>().text = (50 * playerScore.Multiplier_k).ToString();
						} else {
							closeOvertakeAddScore_R.GetComponent<UILabel>().text = "0.1s";
						}
					}
					
					
					
					if (!isItTimeTrialMode) {
						playerScore.AddBonusScore (50);
					} else {
						timeTrialController.AddTime (0.1f);
					}
				}
			}
		}
	}
}
