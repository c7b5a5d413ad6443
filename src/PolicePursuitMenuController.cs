/*
 * Drives the police pursuit HUD: a fill bar for how close the police car is, and five stars that
 * count down a 30-second pursuit. The menu is shown or hidden by playing its tween forward or in
 * reverse. Each physics step while the pursuit is active, it looks up the police car once and then
 * updates the bar and the stars.
 */
using UnityEngine;

public class PolicePursuitMenuController : MonoBehaviour {

	private PlayerControls playerControls;

	private CarsObstaclesMovementPolice carsObstaclesMovement;

	[SerializeField]
	private UIPlayTween policePursuitMeny_PT;

	[SerializeField]
	GameObject star_1_GO, star_2_GO, star_3_GO, star_4_GO, star_5_GO;

	[SerializeField]
	private UISprite pursuitLine_Sprite;

	public GameObject policeSireneLightsUI_Left, policeSireneLightsUI_Right;

	void Start () {
		// Needs an object named Player that has a PlayerControls component.
		playerControls = GameObject.Find("Player").GetComponent<PlayerControls>();

	}
	
	void FixedUpdate () {
		StarsController();
	}

	public void ShowPolicePursuiteMenu(){
		policePursuitMeny_PT.Play (true);
	}

	public void HidePolicePursuiteMenu(){
		policePursuitMeny_PT.Play (false);
	}

	void StarsController(){
		if(playerControls.PursuitActive){

			// The police car is found on the first active step, so the bar and stars first update
			// one step later.
			if(carsObstaclesMovement == null){
				carsObstaclesMovement = GameObject.Find("Car_Police").GetComponent<CarsObstaclesMovementPolice>();
			}else{
				// A distance of 0 fills the bar and 295 or more empties it; e.g. 147.5 gives 0.5.
				float pursuitFill = 1 - (carsObstaclesMovement.pursuiteDistance/ 295);
				if(pursuitFill > 1f){
					pursuitFill = 1f;
				}
				if(pursuitFill < 0f){
					pursuitFill = 0f;
				}

				pursuitLine_Sprite.fillAmount = pursuitFill;

				// Seconds left in a 30-second window counted from the pursuit start, floored at 0.
				float secondsLeft = playerControls.pursuitStartTime + 30f - Time.fixedTime;
				if(secondsLeft < 0){
					secondsLeft = 0;
				}
				// One star for each 6 seconds left: e.g. 20 seconds shows four stars, 5 shows one,
				// and 0 shows none.
				if(secondsLeft > 24){
					NGUITools.SetActive(star_1_GO, true);
					NGUITools.SetActive(star_2_GO, true);
					NGUITools.SetActive(star_3_GO, true);
					NGUITools.SetActive(star_4_GO, true);
					NGUITools.SetActive(star_5_GO, true);
				}else if(secondsLeft > 18 && secondsLeft <= 24){
					NGUITools.SetActive(star_1_GO, true);
					NGUITools.SetActive(star_2_GO, true);
					NGUITools.SetActive(star_3_GO, true);
					NGUITools.SetActive(star_4_GO, true);
					NGUITools.SetActive(star_5_GO, false);
				}else if(secondsLeft > 12 && secondsLeft <= 18){
					NGUITools.SetActive(star_1_GO, true);
					NGUITools.SetActive(star_2_GO, true);
					NGUITools.SetActive(star_3_GO, true);
					NGUITools.SetActive(star_4_GO, false);
					NGUITools.SetActive(star_5_GO, false);
				}else if(secondsLeft > 6 && secondsLeft <= 12){
					NGUITools.SetActive(star_1_GO, true);
					NGUITools.SetActive(star_2_GO, true);
					NGUITools.SetActive(star_3_GO, false);
					NGUITools.SetActive(star_4_GO, false);
					NGUITools.SetActive(star_5_GO, false);
				}else if(secondsLeft > 0 && secondsLeft <= 6){
					NGUITools.SetActive(star_1_GO, true);
					NGUITools.SetActive(star_2_GO, false);
					NGUITools.SetActive(star_3_GO, false);
					NGUITools.SetActive(star_4_GO, false);
					NGUITools.SetActive(star_5_GO, false);
				}else if(secondsLeft <= 0){
					NGUITools.SetActive(star_1_GO, false);
					NGUITools.SetActive(star_2_GO, false);
					NGUITools.SetActive(star_3_GO, false);
					NGUITools.SetActive(star_4_GO, false);
					NGUITools.SetActive(star_5_GO, false);
				}


			}//End of else

		}//End of if(playerControls.PursuitActive)

	}


}
