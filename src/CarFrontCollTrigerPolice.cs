using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Police variant of the front trigger; it reads each car's speed from its movement script.
/// </summary>
public class CarFrontCollTrigerPolice : MonoBehaviour {

	[SerializeField]
	private CarsObstaclesMovementPolice	carsObstaclesMovement;

	private PlayerControls playerControls;

	public List<GameObject> triggeredCars=new List<GameObject>();

	// Use this for initialization
	void Start () {
		playerControls = GameObject.Find ("Player").GetComponent<PlayerControls> ();
	}

	void OnTriggerEnter(Collider col){
		if (col.tag == "Player") {
			carsObstaclesMovement.bikeCollisionDanger=true;
		}
		if (col.tag == "Car" && !triggeredCars.Contains(col.gameObject)) {
			triggeredCars.Add (col.gameObject);
		}
	}
	
	void OnTriggerExit(Collider col){
		if (col.tag == "Player") {
			carsObstaclesMovement.bikeCollisionDanger=false;
		}
		if (col.tag == "Car" && triggeredCars.Contains(col.gameObject)) {
			triggeredCars.Remove (col.gameObject);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (triggeredCars.Count>0) {
			carsObstaclesMovement.needBrake =true;
			
			//search nearest collider
			float minDistance=200;
			GameObject nearestCar=null;
			foreach (GameObject go in triggeredCars) {
				float distance= Vector3.Distance(transform.position, go.transform.FindChild("FastShadow").position);
				
				if(distance<minDistance){
					minDistance=distance;
					nearestCar=go;
				}
			}
			
			if(nearestCar!=null){

				//check if nearest car exist
				if(nearestCar.activeInHierarchy){

					// A police car has CarsObstaclesMovementPolice instead of CarsObstaclesMovement.
					if(nearestCar.name!="Car_Police"){
						carsObstaclesMovement.targetSpeed=nearestCar.GetComponent<CarsObstaclesMovement>().curSpeed;
					} else {
						carsObstaclesMovement.targetSpeed=nearestCar.GetComponent<CarsObstaclesMovementPolice>().curSpeed;
					}
				
					carsObstaclesMovement.nearestCarDistnce=minDistance;
				} else {
					triggeredCars.Remove(nearestCar);
					carsObstaclesMovement.targetSpeed=carsObstaclesMovement.maxSpeed;
					carsObstaclesMovement.nearestCarDistnce=200;
				}
			}
			
		} else {
			//restores car Speed
			carsObstaclesMovement.needBrake =false;
			carsObstaclesMovement.targetSpeed=carsObstaclesMovement.maxSpeed;
			carsObstaclesMovement.targetSpeed = carsObstaclesMovement.maxSpeed;
			carsObstaclesMovement.nearestCarDistnce=200;
		}
	}

	/// <summary>
	/// Deactivated pooled cars raise no trigger exit, so they are removed from the list every
	/// physics step.
	/// </summary>
	void FixedUpdate(){
		//check deactivated cars
		CheckDeactivatedCars();
	}

	void CheckDeactivatedCars(){
		for (int i=0; i<(triggeredCars.Count); i++) {
			if(!triggeredCars[i].activeInHierarchy){
				triggeredCars.RemoveAt(i);
				// Step back after RemoveAt so the element shifted into slot i is checked as well.
				i--;
			}
		}
	}
}
