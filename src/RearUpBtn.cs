/*
 * Button handler that turns on the player's rear-up action only when rearUpCharge has reached at
 * least 1. The player is found by name at Start, so RearUp must not run before Start.
 */
using UnityEngine;

public class RearUpBtn : MonoBehaviour {

	PlayerControls playerControls;

	void Start () {
		playerControls = GameObject.Find ("Player").GetComponent <PlayerControls> ();
	}

	public void RearUp () {
		if (playerControls.rearUpCharge >= 1)
			playerControls.isRearUpActive = true;
	}
}
