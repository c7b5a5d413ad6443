using UnityEngine;

public class DisableOnLowEndDevice : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// A missing key reads as 0, so the object is disabled until a graphics setting is saved.
		if (PlayerPrefs.GetInt ("GraphicsSettings") == 0) {
			gameObject.SetActive(false);
		}
	}
}
