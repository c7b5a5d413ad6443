/*
 * Handles the player's collisions with cars on layer 20 and with objects on layer 9. Fast hits
 * kill the player, while slow ones count as bumps or scrapes. OnCollisionEnter and OnCollisionStay
 * record the touched car in curCollission and set insideCar, and LateUpdate then moves this object
 * out to the car's nearer side. On a death it plays the death sound, shows the broken-screen
 * object picked in Start, turns off the background music, throws the camera through
 * ThrowCameraInCrash and calls PlayerControls.Die.
 */
using UnityEngine;

public class CheckDeathReservCollider : MonoBehaviour
{
	[SerializeField]
	private PlayerControls playerControls;
	[SerializeField]
	private GameObject bikeSkin;
	/// <summary>
	/// Holds the last touched car. LateUpdate reads it while insideCar is true; OnCollisionEnter
	/// sets both together and OnCollisionExit clears both together.
	/// </summary>
	private Collision curCollission;
	[SerializeField]
	private Collider playerCollider;
	public bool insideCar = false;
	[SerializeField]
	private AudioClip deathSound;
	[SerializeField]
	private AudioClip impactToObstacleSound;
	[SerializeField]
	private GameObject sideBoardsScrapeAudio;
	[SerializeField]
	private AudioSource audioSource;
	private GameObject curBrokenScreen;
	[SerializeField]
	private GameObject gameCamera;
	[SerializeField]
	private GameObject collisionSparksRight;
	[SerializeField]
	private GameObject collisionSparksLeft;
	
	private GameUIController gameUIController;
	
	private bool isDeathSoundPlayed = false;
	
	
	void Start()
	{
		gameUIController = GameObject.Find("GUI_CONTROLLER").GetComponent<GameUIController>();
		// Random.Range with int arguments excludes the upper bound, so rand is 0, 1 or 2 and each
		// of the three broken-screen textures can be chosen.
		int rand = Random.Range(0,3);
		
		switch (rand)
		{
		case 0:
			curBrokenScreen = gameUIController.brokenScreenTexture1;
			break;
		case 1:
			curBrokenScreen = gameUIController.brokenScreenTexture2;
			break;
		case 2:
			curBrokenScreen = gameUIController.brokenScreenTexture3;
			break;
		default:
			curBrokenScreen = gameUIController.brokenScreenTexture1;
			break;
		}
	}
	
	void OnCollisionEnter(Collision col)
	{
		if (col.gameObject.layer == 20)
		{
			if (!col.collider.isTrigger)
			{
				curCollission = col;
				insideCar = true;
				
				// Speed above three times minSpeed is fatal. With minSpeed 5, a hit at 16 kills
				// the player, while one at 15 only counts as a bump.
				if (playerControls.speed > playerControls.minSpeed * 3)
				{
					if (playerControls.CurrentGameState != PlayerControls.GameState.Dead)
					{
						audioSource.PlayOneShot(deathSound);
						NGUITools.SetActive(curBrokenScreen, true);
						
						gameUIController.bgMusicSource.enabled = false;
						
						col.rigidbody.isKinematic = true;
						col.collider.enabled = false;
						
						ThrowCameraInCrash();
						
						playerControls.Die();
					}
				}
				else
				{
					playerControls.carWasTouched = true;

					if (col.gameObject.name != "Car_Police") // ЗАТЫЧКА
					{
						col.gameObject.GetComponent<CarsObstaclesMovement>().numOfCollisions++;
					}

					// Restarting the one-second timer keeps carWasTouched true until one second
					// after the latest bump, not the first one.
					CancelInvoke("ResetCarWasTouchedEvent");
					Invoke("ResetCarWasTouchedEvent", 1);
					audioSource.PlayOneShot(impactToObstacleSound);
				}
			}
		}
		
		if (col.gameObject.layer == 9)
		{
			audioSource.PlayOneShot(impactToObstacleSound);
		}
	}
	
	void OnCollisionExit(Collision col)
	{
		if (col.gameObject.layer == 20)
		{
			if (!col.collider.isTrigger)
			{
				curCollission = null;
				insideCar = false;
			}
		}
		
		if (col.gameObject.layer == 9)
		{
			sideBoardsScrapeAudio.SetActive(false);
			collisionSparksLeft.SetActive(false);
			collisionSparksRight.SetActive(false);
		}
	}
	
	void OnCollisionStay(Collision col)
	{
		if (col.gameObject.layer == 9)
		{
			if (col.gameObject.tag == "Border")
			{
				// Border contact is checked on every physics step, and a fatal scrape needs only
				// twice minSpeed. isDeathSoundPlayed limits the sound and camera throw to one
				// time, while Die, the broken screen and the music shutoff repeat on each step.
				if (playerControls.speed > playerControls.minSpeed * 2)
				{
					if (!isDeathSoundPlayed)
					{
						sideBoardsScrapeAudio.SetActive(false);
						
						audioSource.PlayOneShot(deathSound);
						isDeathSoundPlayed = true;
					
						ThrowCameraInCrash();
					}
					
					playerControls.Die();

					NGUITools.SetActive(curBrokenScreen, true);
					
					gameUIController.bgMusicSource.enabled = false;
				}
				else
				{
					// Below the fatal speed, the scrape sound plays and sparks show on whichever
					// side PlayerControls reports touching; OnCollisionExit hides them again.
					sideBoardsScrapeAudio.SetActive(true);
					
					if (playerControls.rightCarTouch)
					{
						collisionSparksRight.SetActive(true);
					}
					
					if (playerControls.leftCarTouch)
					{
						collisionSparksLeft.SetActive(true);
					}
				}
			}
		}
		
		
		if (col.gameObject.layer == 20)
		{
			if (!col.collider.isTrigger)
			{
				curCollission = col;
			}
		}
	}
	
	void LateUpdate()
	{
		// Places this object just beside the car, on the side where the player's collider is. With
		// the car at x 0 and 2 wide and the player 1 wide, a player at x -0.3 ends at -1.5.
		// Clearing insideCar limits the push to once per contact.
		if (insideCar && !playerControls.frontCarTouch)
		{
			if (playerCollider.transform.position.x <= curCollission.transform.position.x)
			{
				transform.position = new Vector3(curCollission.transform.position.x - curCollission.collider.bounds.size.x / 2 - playerCollider.bounds.size.x * 0.5f, transform.position.y, transform.position.z);
				insideCar = false;
			}
			
			if (playerCollider.transform.position.x > curCollission.transform.position.x)
			{
				transform.position = new Vector3(curCollission.transform.position.x + curCollission.collider.bounds.size.x / 2 + playerCollider.bounds.size.x * 0.5f, transform.position.y, transform.position.z);
				insideCar = false;
			}
		}
	}
	
	
	private void ResetCarWasTouchedEvent()
	{
		playerControls.carWasTouched = false;
	}
	
	private void ThrowCameraInCrash()
	{
		// The camera gets its collider enabled and a new Rigidbody, and is unparented so it moves
		// on its own. The direction toward the steering wheel is flattened after normalizing, so
		// its length can be under one. It is then scaled by curSpeedMetric and applied as an
		// instant velocity change.
		gameCamera.GetComponent<Collider>().enabled = true;
		Rigidbody gameCameraRigidbody = gameCamera.AddComponent<Rigidbody>();
		
		gameCamera.transform.parent = null;
		Vector3 direction = playerControls.steerWheelT.position - transform.position;
		direction.Normalize();
		direction = new Vector3(direction.x,0,direction.z);
		float forcePower = playerControls.curSpeedMetric;
		
		playerCollider.GetComponent<Rigidbody>().isKinematic = true;
		playerCollider.enabled = false;
		bikeSkin.SetActive(false);
		
		gameCameraRigidbody.centerOfMass = new Vector3(0,-0.1f,0);
		gameCameraRigidbody.AddForce(direction * forcePower, ForceMode.VelocityChange);
	}
}
