/*
 * Starts a pursuit when the Player enters this trigger at curSpeedMetric 100 or more with none
 * running: it sets PursuitActive, plays the siren and one of two radio sequences, and boosts the
 * linked car's speed. While the pursuit lasts, FixedUpdate shows the pursuit menu and flips the
 * red and blue siren lights, in the scene and the UI, every 0.25 s; when it ends, the menu, siren
 * loop and lights are shut off once. Update deactivates the car beyond 300 units, and disabling
 * this component ends the pursuit.
 */
using UnityEngine;

public class PoliceCarController : MonoBehaviour 
{

	private GameObject player;
	private PlayerControls playerControls;
	
	[SerializeField] CarsObstaclesMovementPolice carsObstaclesMovement;
	private PolicePursuitMenuController policePursuitMenuController;
	
	[SerializeField] AudioSource audioSource; 
	[SerializeField] AudioClip sireneStartSound;
	[SerializeField] AudioSource sireneLoop; 
	[SerializeField] AudioClip policeVoice_1;
	[SerializeField] AudioClip policeVoice_2;
	[SerializeField] AudioClip policeVoice_3;
	
	[SerializeField] GameObject sireneLightsGO;
	[SerializeField] GameObject sireneLightsRed;
	[SerializeField] GameObject sireneLightsBlue;
	
	
	private void Awake ()
	{		
		player = GameObject.Find("Player");
		playerControls = player.GetComponent<PlayerControls>();
		
		policePursuitMenuController = GameObject.Find("GUI_CONTROLLER").GetComponent<PolicePursuitMenuController>();
	}
	
	
	
	private void Update ()
	{
		if(carsObstaclesMovement.pursuiteDistance > 300 && playerControls.PursuitActive == true)
		{
			carsObstaclesMovement.gameObject.SetActive(false);
		}
	}
	
	
	
	private void FixedUpdate ()
	{
		if(playerControls.PursuitActive == true)
		{
			sireneLightsGO.SetActive(true);
			policePursuitMenuController.ShowPolicePursuiteMenu();
			
			if(Time.fixedTime > sireneChangeColorNextIter)
			{
				// Each light is flipped from its own current state, so the red/blue phase depends
				// on how they were set up.
				if(sireneLightsRed.activeInHierarchy == true)
				{
					sireneLightsRed.SetActive(false);
					NGUITools.SetActive(policePursuitMenuController.policeSireneLightsUI_Right,false); 
				}
				else
				{
					sireneLightsRed.SetActive(true);
					NGUITools.SetActive(policePursuitMenuController.policeSireneLightsUI_Right,true); 
				}
				if(sireneLightsBlue.activeInHierarchy == true)
				{
					sireneLightsBlue.SetActive(false);
					NGUITools.SetActive(policePursuitMenuController.policeSireneLightsUI_Left,false); 
				}
				else
				{
					sireneLightsBlue.SetActive(true);
					NGUITools.SetActive(policePursuitMenuController.policeSireneLightsUI_Left,true); 
				}
				
				sireneChangeColorNextIter = Time.fixedTime + sireneChangeColorDelay;	
			}
			
			// Re-armed on each pursuit step so the cleanup below runs once per pursuit end.
			pursuitEndHandled = false;			
		}
		else
		{
			if(pursuitEndHandled == false)
			{
				pursuitEndHandled = true;				
				policePursuitMenuController.HidePolicePursuiteMenu();
				sireneLoop.enabled = false;
				sireneLightsGO.SetActive(false);
			}
			
		}
		
	}

	private bool pursuitEndHandled = false;
	private float sireneChangeColorNextIter = 0;
	private float sireneChangeColorDelay = 0.25f;
	
	private void OnTriggerEnter(Collider otherCol)
	{		
		if(otherCol.tag == "Player" && playerControls.curSpeedMetric >= 100 && playerControls.PursuitActive == false)
		{
			playerControls.PursuitActive = true;
			
			audioSource.PlayOneShot(sireneStartSound);	
			// The integer Random.Range(0,2) yields 0 or 1. The second sequence plays voice 2, then
			// voice 3 five seconds later.
			int i = Random.Range(0,2);
			switch (i)
			{
				case 0:
				Invoke("PlayPoliceRadioVoices_1",2.2f);
				break;
					
				case 1:
				Invoke("PlayPoliceRadioVoices_2",2.2f);
				break;
			}
			
			sireneLoop.enabled = true;
			// Restarts the loop 2.16 s after the start sound.
			sireneLoop.Stop();
			sireneLoop.PlayDelayed(2.16f);
			carsObstaclesMovement.maxSpeed = playerControls.MaxSpeed * 2.0f;
			carsObstaclesMovement.curSpeed =  80;
			// RandomSpeedChanges measures its 30 s pursuit window from this time.
			playerControls.pursuitStartTime = Time.time;
			print("PlayDelayed");
		}
			
	}
	
	
	private void PlayPoliceRadioVoices_1 ()
	{
		audioSource.PlayOneShot(policeVoice_1);
	}
	

	private void PlayPoliceRadioVoices_2 ()
	{
		audioSource.PlayOneShot(policeVoice_2);
		Invoke("_PlayPoliceRadioVoices_2",5.0f);
	}
	

	private void _PlayPoliceRadioVoices_2 ()
	{
		audioSource.PlayOneShot(policeVoice_3);
	}
	
	
	
	private void OnDisable()
	{
		playerControls.PursuitActive = false;
		NGUITools.SetActive(policePursuitMenuController.policeSireneLightsUI_Left,false); 
		NGUITools.SetActive(policePursuitMenuController.policeSireneLightsUI_Right,false); 
	}
	
}
