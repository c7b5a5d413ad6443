/*
 * On the first FixedUpdate after each enable, turns the object 90 degrees left or right of its
 * parent's local yaw, chosen at random, and counts the turns in i. OnDisable re-arms this, so a
 * reused object gets a fresh pick.
 */
using UnityEngine;

public class CamelRotScript : MonoBehaviour {
	[SerializeField]
	private int i;

	private bool allowInit=true;

	void FixedUpdate () {

		if (allowInit) {
			int ran = Random.Range (0, 2);
			if (ran == 0) {
				Vector3 parentAngles = transform.parent.localRotation.eulerAngles;
				transform.localRotation = Quaternion.Euler (new Vector3 (parentAngles.x, parentAngles.y + 90, parentAngles.z));
				i++;
			}
			if (ran == 1) {
				Vector3 parentAngles = transform.parent.localRotation.eulerAngles;
				transform.localRotation = Quaternion.Euler (new Vector3 (parentAngles.x, parentAngles.y - 90, parentAngles.z));
				i++;
			}
			allowInit = false;
		}
	}
	void OnDisable(){
		allowInit = true;
	}
}
