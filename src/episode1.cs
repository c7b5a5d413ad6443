/*
 * Holds a timed intro: fade out, blink the jeep lights, then swap camera and asset set 0 for set
 * 1. Start2 isn't a Unity message, so it runs only when something starts it as a coroutine.
 */
using UnityEngine;
using System.Collections;

public class episode1 : MonoBehaviour {

	public GameObject[] cameras;
	public GameObject[] usedAssets;

	IEnumerator Start2 () {

		Fader.Instance.FadeOut(1);

		yield return new WaitForSeconds(4.5f);

		GameObject.Find("jeep_lights").SetActive(true);
		yield return new WaitForSeconds(0.2f);
		GameObject.Find("jeep_lights").SetActive(false);
		yield return new WaitForSeconds(0.2f);
		GameObject.Find("jeep_lights").SetActive(true);
		yield return new WaitForSeconds(0.2f);
		GameObject.Find("jeep_lights").SetActive(false);
		yield return new WaitForSeconds(0.2f);
		GameObject.Find("jeep_lights").SetActive(true);

		yield return new WaitForSeconds(4.7f);


		// Index 0 is the opening shot and index 1 the next, so both arrays need at least two
		// entries.
		cameras[0].SetActive(false);
		usedAssets[0].SetActive(false);
		cameras[1].SetActive(true);
		usedAssets[1].SetActive(true);

	}

}
