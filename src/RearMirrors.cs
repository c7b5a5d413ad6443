/*
 * Flips the target camera on and off every frame, so it renders only on alternate frames.
 */
using UnityEngine;

public class RearMirrors : MonoBehaviour {

	bool takeImage = true;

	[SerializeField] Camera target;

	void Update () {

		takeImage = !takeImage;
		target.enabled = takeImage;
	}
}
