/*
 * Tunnel trigger that turns the player's tunnel lights on when a collider tagged "Player" enters
 * and off when it leaves. Its reverb zone stays enabled only while the game state is Playing.
 */
using UnityEngine;

public class TonnelTriggerController : MonoBehaviour {

	[SerializeField] AudioReverbZone revervZone;
	PlayerControls playerControls;

	void Start () {
		playerControls = GameObject.Find ("Player").GetComponent <PlayerControls>();
	}

	void OnTriggerEnter (Collider col) {
		if (col.tag == "Player")
			playerControls.SetOnTonnelLights ();
	}

	void OnTriggerExit (Collider col) {
		if (col.tag == "Player")
			playerControls.SetOffTonnelLights ();
	}

	/// <summary>
	/// Checked on every physics step, so the reverb turns off as soon as the state leaves Playing,
	/// for example on pause or game over.
	/// </summary>
	void FixedUpdate () {
		if (playerControls.CurrentGameState != PlayerControls.GameState.Playing)
			revervZone.enabled = false;
		else
			revervZone.enabled = true;
	}
}
