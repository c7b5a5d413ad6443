/*
 * Shows the red light when enabled and switches to green 4.6 seconds later. Disabling puts it back
 * to red and cancels a pending switch.
 */
using UnityEngine;

public class TrafficLightController : MonoBehaviour {

	[SerializeField] GameObject redTrafficLight_GO;
	[SerializeField] GameObject greenTrafficLight_GO;

	void OnEnable () {
		Invoke ("ShowGreenLight", 4.6f);
	}

	/// <summary>
	/// Resetting here and cancelling the Invoke means each re-enable starts red with a fresh
	/// 4.6-second wait.
	/// </summary>
	void OnDisable () {
		redTrafficLight_GO.SetActive (true);
		greenTrafficLight_GO.SetActive (false);
		CancelInvoke ("ShowGreenLight");
	}

	void ShowGreenLight () {
		greenTrafficLight_GO.SetActive (true);
		redTrafficLight_GO.SetActive (false);
	}
}
