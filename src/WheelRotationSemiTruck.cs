/*
 * Extends WheelRotation to spin six more semi-truck wheel transforms along with the four inherited
 * ones. All ten turn by the same speed-based angle on each physics step while the game state is
 * Playing.
 */
using UnityEngine;

public class WheelRotationSemiTruck : WheelRotation
{
	[SerializeField]
	private Transform rearLeftWheel_1;
	[SerializeField]
	private Transform rearRightWheel_1;
	[SerializeField]
	private Transform mediumLeftWheel_1;
	[SerializeField]
	private Transform mediumRightWheel_1;
	[SerializeField]
	private Transform mediumLeftWheel_2;
	[SerializeField]
	private Transform mediumRightWheel_2;
	
	
	/// <summary>
	/// This FixedUpdate calls RotateWheels with no check of its own; it reads no GraphicsSettings
	/// value.
	/// </summary>
	void FixedUpdate()
	{
		RotateWheels();
	}
	
	private void RotateWheels()
	{
		if (carsObstaclesMovement.playerControls.CurrentGameState == PlayerControls.GameState.Playing)
		{
			speed = carsObstaclesMovement.curSpeed * 60;
				
			Vector3 rotDurationIndex = Vector3.zero;
			
			if (rotDuration == RotDuration.X)
			{
				// The X axis uses Vector3.left, which turns the wheels the opposite way to
				// positive X. With curSpeed 0.5 and a 0.02 s step, each wheel turns 0.6 degrees.
				rotDurationIndex = Vector3.left * Time.fixedDeltaTime * speed;
			}
			else if (rotDuration == RotDuration.Y)
			{
				rotDurationIndex = Vector3.up * Time.fixedDeltaTime * speed;
			}
			else if (rotDuration == RotDuration.Z)
			{
				rotDurationIndex = Vector3.forward * Time.fixedDeltaTime * speed;
			}
				
			frontLeftWheel.Rotate(rotDurationIndex,Space.World);
			frontRightWheel.Rotate(rotDurationIndex,Space.World);
			
			rearLeftWheel.Rotate(rotDurationIndex,Space.World);
			rearRightWheel.Rotate(rotDurationIndex,Space.World);
			
			
			rearLeftWheel_1.Rotate(rotDurationIndex,Space.World);
			rearRightWheel_1.Rotate(rotDurationIndex,Space.World);

			mediumLeftWheel_1.Rotate(rotDurationIndex,Space.World);
			mediumRightWheel_1.Rotate(rotDurationIndex,Space.World);
			
			mediumLeftWheel_2.Rotate(rotDurationIndex,Space.World);
			mediumRightWheel_2.Rotate(rotDurationIndex,Space.World);
		}
	}

}
