/*
 * Keeps this transform at a fixed offset from the player camera, captured at Start. It updates it
 * at most once every delay seconds of fixed time, not on every physics step.
 */
using UnityEngine;

public class SkyboxMountingCamMover : MonoBehaviour {

	[SerializeField] Transform playerCam;
	Vector3 deltaPos;

	//Optimization
	float nextIterTime;
	float delay = 0.05f;

	void Start () {
		deltaPos = playerCam.position - transform.position;
		
	}

	void FixedUpdate () {
		// For example, with delay 0.05 and fixedTime 1.00, the next move happens on the first step
		// after 1.05.
		if (playerCam.gameObject && Time.fixedTime > nextIterTime) {
			transform.position = playerCam.position - deltaPos;
			nextIterTime = Time.fixedTime + delay;
		}
	}
}
