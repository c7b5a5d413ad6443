/*
 * Trigger volumes placed on the left, right or front of the player. They set or clear the matching
 * touch flag on PlayerControls while a collider on layer 20 or 9 is inside them. Each instance
 * handles only the side chosen by triggerType.
 */
using UnityEngine;

public class SidesTrigers : MonoBehaviour {

	public enum TriggerType
	{
		LeftTrigger,
		RightTrigger,
		FrontTrigger
	}
	public TriggerType triggerType;

    [SerializeField] PlayerControls playerControls;
	
	private void OnTriggerEnter (Collider other) {
		// Colliders on any other layer are ignored for both enter and exit.
		if (other.gameObject.layer == 20 || other.gameObject.layer == 9) { 
			if (triggerType == TriggerType.LeftTrigger) {
				playerControls.leftCarTouch = true; 
			} else if (triggerType == TriggerType.RightTrigger) {
                playerControls.rightCarTouch = true;
			} else if (triggerType == TriggerType.FrontTrigger) {
                playerControls.frontCarTouch = true;
			}
		}
	}

	/// <summary>
	/// Each flag is a single bool, not a count. If two qualifying colliders overlap the same
	/// trigger, the first one to leave clears the flag.
	/// </summary>
	private void OnTriggerExit (Collider other) {
		if (other.gameObject.layer == 20 || other.gameObject.layer == 9) { 

			if (triggerType == TriggerType.LeftTrigger) {
                playerControls.leftCarTouch = false; 
			} else if (triggerType == TriggerType.RightTrigger) {
                playerControls.rightCarTouch = false;

			} else if (triggerType == TriggerType.FrontTrigger) {
                playerControls.frontCarTouch = false;
			}
		}
	}
}
