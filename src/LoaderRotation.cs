/*
 * Spins its object 150 degrees per second in the negative z direction, stepped once per physics
 * tick.
 */
using UnityEngine;

public class LoaderRotation : MonoBehaviour {

	float speed = -150;

	void FixedUpdate() {
		transform.Rotate(new Vector3(0,0,Time.fixedDeltaTime * speed));
	}
}
