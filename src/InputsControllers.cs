/*
 * Turns NGUI press and release on one of three buttons, chosen per instance by buttonName, into
 * PlayerControls flags or signal calls.
 */
using UnityEngine;

public class InputsControllers : MonoBehaviour {

	private PlayerControls playerControls;
	public enum ButtonName {accelBtn, deccBtn, signalBeepBtn};
	public ButtonName buttonName;

	void Start ()
	{
		playerControls = GameObject.Find ("Player").GetComponent<PlayerControls>();
	}



	public void OnPress (bool isPressed)
	{
		// Press sets a flag or starts the signal; release clears the same flag or stops it.
		if (isPressed) {
			if (buttonName == ButtonName.accelBtn) {
				Accelerate ();
			}

			if (buttonName == ButtonName.deccBtn) {
				Deccelerate ();
			}

			if (buttonName == ButtonName.signalBeepBtn) {
				playerControls.PressToSignal ();
			}
		} else {
			if (buttonName == ButtonName.accelBtn) {
				playerControls.accelerBtnPressed = false;
			}

			if (buttonName == ButtonName.deccBtn) {
				// Releasing the decelerate button clears accelerBtnReleased, the flag Deccelerate
				// sets.
				playerControls.accelerBtnReleased = false;
			}

			if (buttonName == ButtonName.signalBeepBtn) {
				playerControls.ReleaseSignal ();
			}
		}
	}



	public void Accelerate ()
	{
		playerControls.accelerBtnPressed = true;
	}



	public void Deccelerate ()
	{
		playerControls.accelerBtnReleased = true;

	}
}
