/*
 * Turns this object toward the object named GameCamera on each physics step.
 */
using UnityEngine;

public class ShaftsLookAt : MonoBehaviour
{
	private Transform gameCamera_T;
	
	
	private void Start ()
	{
		gameCamera_T = GameObject.Find("GameCamera").transform;
	}

	private void FixedUpdate ()
	{		
		transform.LookAt(gameCamera_T,Vector3.up);
	}
	
}
