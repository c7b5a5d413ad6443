/*
 * Spins the four wheel transforms of an obstacle car around one chosen local axis at a rate tied
 * to the car's current speed. It runs only while the player's game state is Playing and the saved
 * graphics setting is not 0.
 */
using UnityEngine;

public class WheelRotation : MonoBehaviour {

	public enum RotDuration
	{
		X ,
		Y,
		Z
	}
	public RotDuration rotDuration;

	[SerializeField] protected Transform frontLeftWheel;
	[SerializeField] protected Transform frontRightWheel;
	[SerializeField] protected Transform rearLeftWheel;
	[SerializeField] protected Transform rearRightWheel;

	[SerializeField] protected CarsObstaclesMovement carsObstaclesMovement;

	[SerializeField] protected float speed = 10.0f;

	bool allowWheelRot = true;

	void Start () {
		// A missing key counts as enabled, so only an explicit setting of 0 turns wheel rotation
		// off.
		if (PlayerPrefs.HasKey ("GraphicsSettings")) {
			if (PlayerPrefs.GetInt ("GraphicsSettings") == 0)
				allowWheelRot = false;
			else
				allowWheelRot = true;
		} else
			allowWheelRot = true;
	}

	void FixedUpdate () {
		if(allowWheelRot && carsObstaclesMovement.playerControls.CurrentGameState == PlayerControls.GameState.Playing){
			// The inspector value is overwritten on every step. For example, curSpeed 2 gives 120
			// degrees per second, which is 2.4 degrees per step at a fixed delta of 0.02.
			speed = carsObstaclesMovement.curSpeed * 60.0f;
			Vector3 rotDur = Vector3.zero;

			if (rotDuration == RotDuration.X) {
				rotDur = Vector3.right * Time.fixedDeltaTime * speed;
			} else if (rotDuration == RotDuration.Y) {
				rotDur = Vector3.up * Time.fixedDeltaTime * speed;
			} else if (rotDuration == RotDuration.Z) {
				rotDur = Vector3.forward * Time.fixedDeltaTime * speed;
			}

			// All four wheels turn by the same amount around their own local axes, so each wheel's
			// orientation decides its visible spin direction.
			frontLeftWheel.Rotate (rotDur, Space.Self);
			frontRightWheel.Rotate (rotDur, Space.Self);
			rearLeftWheel.Rotate (rotDur, Space.Self);
			rearRightWheel.Rotate (rotDur, Space.Self);
		}
	}
}
