/*
 * Front trigger of an AI car that lists the cars inside it and steers the assigned
 * CarsObstaclesMovement each frame. While the list holds cars it asks for braking, copies the
 * nearest car's current speed into targetSpeed and records that car's distance. When the list is
 * empty it restores maxSpeed and a distance of 200. bikeCollisionDanger stays true while the
 * player is inside.
 */
using UnityEngine;
using System.Collections.Generic;

public class CarFrontCollTriger : MonoBehaviour {

	[SerializeField]
	private CarsObstaclesMovement	carsObstaclesMovement;

	public List<GameObject> triggeredCars=new List<GameObject>();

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

			//--brake if nearest car exist
			if(nearestCar!=null){

				//check if nearest car exist
				if(nearestCar.activeInHierarchy){

					//find targetSpeed of nearest car
					if(nearestCar.name!="Car_Police"){
						carsObstaclesMovement.targetSpeed=nearestCar.GetComponent<CarsObstaclesMovement>().curSpeed;
					} else {
						carsObstaclesMovement.targetSpeed=nearestCar.GetComponent<CarsObstaclesMovementPolice>().curSpeed;
					}
					
					//find near distance
					carsObstaclesMovement.nearestCarDistnce=minDistance;
				} else {
					// Inactive cars are dropped only when they turn out to be the nearest, one per
					// frame.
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
}
