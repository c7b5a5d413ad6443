/*
 * Enables the reverb zone only while the player's game state is Playing, checked at most every 0.5
 * s of fixed time.
 */
using UnityEngine;

public class OverpassController : MonoBehaviour {

	[SerializeField] private AudioReverbZone revervZone;
	private PlayerControls playerControls;

	private float delay = 0.5f;
	private float nextIterTime;

	void Start ()
	{
		playerControls = GameObject.Find ("Player").GetComponent<PlayerControls> ();
	}



	void FixedUpdate ()
	{
		if (Time.fixedTime > nextIterTime) {
			if (playerControls.CurrentGameState != PlayerControls.GameState.Playing) {
				revervZone.enabled = false;
			} else {
				revervZone.enabled = true;
			}
			// Schedules the next check half a second later.
			nextIterTime = Time.fixedTime + delay;
		}
	}
}
