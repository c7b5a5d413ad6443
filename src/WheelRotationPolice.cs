/*
 * Spins a police car's four wheel transforms on each physics step, at a rate tied to the car's
 * current speed, unless the GraphicsSettings preference is 0.
 */
using UnityEngine;

public class WheelRotationPolice : MonoBehaviour
{

	[SerializeField]
	protected Transform frontLeftWheel;
	[SerializeField]
	protected Transform frontRightWheel;
	[SerializeField]
	protected Transform rearLeftWheel;
	[SerializeField]
	protected Transform rearRightWheel;

	public RotDuration rotDuration;

	[SerializeField]
	protected CarsObstaclesMovementPolice carsObstaclesMovement;

	[SerializeField]
	protected float speed = 10.0f;
	
	private bool allowWheelRot = true;

	public enum RotDuration
	{
		X,
		Y,
		Z
	}


	void Start()
	{
		// A missing GraphicsSettings key or any nonzero value leaves rotation on.
		if (PlayerPrefs.HasKey("GraphicsSettings"))
		{
			if (PlayerPrefs.GetInt("GraphicsSettings") == 0)
			{
				allowWheelRot = false;
			}
			else
			{
				allowWheelRot = true;
			}
		}
		else
		{
			allowWheelRot = true;
		}
	}


	void FixedUpdate()
	{
		if (allowWheelRot)
		{
			if (carsObstaclesMovement.playerControls.CurrentGameState == PlayerControls.GameState.Playing)
			{
				// The serialized speed is overwritten here. Rotate takes degrees, so each step
				// turns curSpeed × 60 × fixedDeltaTime about the world axis chosen by rotDuration;
				// curSpeed 0.5 at a 0.02 s step gives 0.6 degrees.
				speed = carsObstaclesMovement.curSpeed * 60;
					
				Vector3 rotDurationIndex = Vector3.zero;
				
				if (rotDuration == RotDuration.X)
				{
					rotDurationIndex = Vector3.right * Time.fixedDeltaTime * speed;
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
			}
		}
	}
	
	
}
