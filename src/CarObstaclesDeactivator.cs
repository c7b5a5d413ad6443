/*
 * Trigger that deactivates AI cars entering it, leaving them inactive so the generator's pool
 * search can reuse them. In the two-way mode it also lowers the generator's per-direction
 * counters, clamped at zero. In the pursuit mode it leaves police cars active while a pursuit
 * runs. A rear deactivator moves to z = -90 during a pursuit and returns to its start position
 * otherwise.
 */
using UnityEngine;

public class CarObstaclesDeactivator : MonoBehaviour {

	private const int OneWayMode = 0;
	private const int TwoWayMode = 1;
	private const int PolicePursuitMode = 2;
	private const int TimeTrialMode = 3;

	[SerializeField]
	private CarObstaclesGenerator carObstaclesGenerator;

	[SerializeField]
	private PlayerControls playerControls;

	public bool isItRearDeactivator=false;

	private Vector3 startPos;

	int typeOfGameMode=1;

	void Start(){
		// The saved key is compared against four names; a missing or unknown value falls back to
		// OneWayMode, so the field's initial 1 is always overwritten.
		switch (PlayerPrefs.GetString ("CurGamenMode")) {
		case "OneWayMode": 
			typeOfGameMode=OneWayMode;
			break;
		case "TwoWayMode": 
			typeOfGameMode=TwoWayMode;
			break;
		case "PolicePursuitMode": 
			typeOfGameMode=PolicePursuitMode;
			break;
		case "TimeTrialMode": 
			typeOfGameMode=TimeTrialMode;
			break;
		default: typeOfGameMode=OneWayMode;
			break;
		}
		startPos = transform.localPosition;
	}

	void OnTriggerEnter(Collider col){
		if (col.tag == "Car") {
			if (typeOfGameMode == TwoWayMode) {
				if (col.transform.localPosition.x < 0){
					carObstaclesGenerator.sameDirLanesCarsCount--;
					if(carObstaclesGenerator.sameDirLanesCarsCount<0){
						carObstaclesGenerator.sameDirLanesCarsCount=0;}
				} else {
					carObstaclesGenerator.rearLanesCarsCount--;
					if(carObstaclesGenerator.rearLanesCarsCount<0){
						carObstaclesGenerator.rearLanesCarsCount=0;}
				}
			}

			if (typeOfGameMode == PolicePursuitMode) {
				if(playerControls.PursuitActive){
						if(col.name!="Car_Police"){
							col.gameObject.SetActive(false);
						}
				} else {
					col.gameObject.SetActive(false);
				}
			} else {
				col.gameObject.SetActive(false);
			}			
		}		
	}

	void Update(){
		if (isItRearDeactivator) {
			if(playerControls.PursuitActive){
				transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, -90f);
			} else {
				transform.localPosition = startPos;
			}
		}
	}
}
