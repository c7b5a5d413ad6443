/*
 * Caches the PlayerControls of the object named Player at start; its trigger-exit and StopAttack
 * handlers do nothing.
 */
using UnityEngine;

public class GuyOnBikeScript : MonoBehaviour {

	private PlayerControls pc;
	[SerializeField] private ObstaclesTypeCol_GameOver obstaclesTypeCol_GameOver;

	void Start ()
	{
		pc = GameObject.Find ("Player").GetComponent<PlayerControls>();
	}
	void OnTriggerExit (Collider col) {
	}

	void StopAttack ()
	{
	}
}
