/*
 * Spawns AI traffic from a pool. Each LateUpdate, spawning needs the game to be playing, the
 * player to go faster than 1.1 times minSpeed and no car inside this trigger. It then picks a lane
 * and a random pool and activates that pool's first inactive car at the lane's x and this object's
 * z. In the two-way mode, per-direction counts shared with CarObstaclesDeactivator steer the lane
 * choice. FixedUpdate shortens the trigger along z as Distance grows, except in the time-trial
 * mode.
 */
using UnityEngine;
using System.Collections.Generic;

public class CarObstaclesGenerator : MonoBehaviour {

	private const int OneWayMode = 0;
	private const int TwoWayMode = 1;
	private const int PolicePursuitMode = 2;
	private const int TimeTrialMode = 3;

	CarPoolManager poolManager;

	[SerializeField]
	private PlayerControls playerControls;
	/// <summary>
	/// A car still inside the trigger blocks the next spawn, so a new car is never placed at this z
	/// while another is there.
	/// </summary>
	private bool isCollidersIside=false;

	//for traffic control
	public List<GameObject> carsInsideList=new List<GameObject>();
	/// <summary>
	/// Both counts change only in the two-way mode. They rise here when a car is placed on lanes
	/// 0–1 (rotated 180) or lanes 2–3 (rotation zero), and CarObstaclesDeactivator lowers them,
	/// never below zero.
	/// </summary>
	public int rearLanesCarsCount=0;
	public int sameDirLanesCarsCount=0;
	//end for traffic control
	public List<float> trafficLanes=new List<float>();

	GameObject tempCar;

	//Colider Scale Changing
	private Vector3 colScale_1Diffic;
	private Vector3 colScale_2Diffic;
	private Vector3 colScale_3Diffic;
	private bool isItTimeTrialMode=false;

	int typeOfGameMode=1;

	// Use this for initialization
	void Start () {
		poolManager = GameObject.Find ("PoolManager").GetComponent<CarPoolManager>();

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

		//Colider Scale Changing
		if (PlayerPrefs.GetString ("CurGamenMode") == "TimeTrialMode") {
			isItTimeTrialMode=true;
		}
		if (!isItTimeTrialMode) {
			// The three scales are 80, 60 and 40 percent of the starting z scale; in the
			// time-trial mode they stay unset and are never applied.
			colScale_1Diffic = new Vector3 (transform.localScale.x, transform.localScale.y, transform.localScale.z * 0.8f);
			colScale_2Diffic = new Vector3 (transform.localScale.x, transform.localScale.y, transform.localScale.z * 0.6f);
			colScale_3Diffic = new Vector3 (transform.localScale.x, transform.localScale.y, transform.localScale.z * 0.4f);
		}
	}

	//----------------AI Car generation Managment--------------START
	void OnTriggerEnter(Collider col){
		if (col.tag == "Car") {
			carsInsideList.Add(col.gameObject);
		}
	}
	
	void OnTriggerExit(Collider col){
		if (col.tag == "Car") {
			carsInsideList.Remove(col.gameObject);
		}		
	}

	void LateUpdate(){
		if (playerControls.CurrentGameState == PlayerControls.GameState.Playing && playerControls.speed>playerControls.minSpeed*1.1f) {
			if(carsInsideList.Count>0){
				isCollidersIside=true;
			} else {
				isCollidersIside=false;
			}
			//---A1 Only one lane
			if (!isCollidersIside) {

				int selectedLane = 0;
				
				if (typeOfGameMode == TwoWayMode) {
					// With more same-direction cars than opposite-facing ones, only lanes 2 and 3
					// can be chosen, because Range(2, 4) gives 2 or 3. For example, counts of 3
					// and 1 force lane 2 or 3.
					if (sameDirLanesCarsCount > rearLanesCarsCount) {
						selectedLane = Random.Range (2, 4);
					} else {
						selectedLane = Random.Range (0, 4);
					}
				} else {
					selectedLane = Random.Range (0, 4);
				}
			
				// One pool is chosen at random; if all its cars are active, tempCar stays null and
				// nothing spawns this frame.
				int ran = Random.Range (0, poolManager.obstacles.Count);
			
				//---------------------------------------------------
				foreach (GameObject AIcar in poolManager.obstacles[ran].pool) {
					if (!AIcar.activeInHierarchy) {
						tempCar = AIcar;
							break;
						}
				}
				//----------------------------------------------
				switch (selectedLane) {
				case 0:		
					if (tempCar != null) {
						//move cars to Lane0
						tempCar.transform.position = new Vector3(trafficLanes[0],tempCar.transform.position.y,transform.position.z);
						tempCar.transform.localRotation = Quaternion.Euler(new Vector3(0,180,0));
						tempCar.SetActive (true);
						if (typeOfGameMode == TwoWayMode) {
							sameDirLanesCarsCount++;
						}
					}
					break;
				case 1:
					if (tempCar != null) {
						//move cars to Lane1
						tempCar.transform.position = new Vector3(trafficLanes[1],tempCar.transform.position.y,transform.position.z);
						tempCar.transform.localRotation = Quaternion.Euler(new Vector3(0,180,0));
						tempCar.SetActive (true);
						if (typeOfGameMode == TwoWayMode) {
							sameDirLanesCarsCount++;
						}
					}
					break;
				case 2:
					if (tempCar != null) {
						//move cars to Lane2
						tempCar.transform.position = new Vector3(trafficLanes[2],tempCar.transform.position.y,transform.position.z);
						if (typeOfGameMode == TwoWayMode) {
							tempCar.transform.localRotation = Quaternion.Euler(Vector3.zero);
							rearLanesCarsCount++;
						} else {
							tempCar.transform.localRotation = Quaternion.Euler(new Vector3 (0, 180, 0));
						}
						tempCar.SetActive (true);
					}
					break;
				case 3:
					if (tempCar != null) {
						//move cars to Lane3
						tempCar.transform.position = new Vector3(trafficLanes[3],tempCar.transform.position.y,transform.position.z);
						if (typeOfGameMode == TwoWayMode) {
							tempCar.transform.localRotation = Quaternion.Euler(Vector3.zero);
							rearLanesCarsCount++;
						} else {
							tempCar.transform.localRotation = Quaternion.Euler(new Vector3 (0, 180, 0));
						}
						tempCar.SetActive (true);
					}
					break;
				default:
					if (tempCar != null) {
						tempCar.transform.position = new Vector3(trafficLanes[0],tempCar.transform.position.y,transform.position.z);
						tempCar.transform.localRotation = Quaternion.Euler(new Vector3(0,180,0));
						tempCar.SetActive (true);
					}
					break;

				}
				// Cleared so the next frame's pool search starts fresh and this frame's car is not
				// placed again.
				tempCar=null;
			}
		}
	}
	//----------------AI Car generation Managment--------------END

	void FixedUpdate(){
		if (!isItTimeTrialMode) {
			// Above 4000 up to 6000 gives 80%, up to 10000 gives 60%, and beyond that 40%; at 4000
			// or less the start scale is kept. For example, Distance 7500 gives 60%.
			if (playerControls.Distance > 4000 && playerControls.Distance <= 6000) {
				transform.localScale = colScale_1Diffic;
			} else if (playerControls.Distance > 6000 && playerControls.Distance <= 10000) {
				transform.localScale = colScale_2Diffic;
			} else if (playerControls.Distance > 10000) {
				transform.localScale = colScale_3Diffic;
			}
		}
	}
}
