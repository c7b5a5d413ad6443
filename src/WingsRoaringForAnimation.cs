/*
 * Plays the wings-roaring clip once on this object's AudioSource when WingsRoaringSound is called,
 * at the saved sound volume set in Start.
 */
using UnityEngine;

public class WingsRoaringForAnimation : MonoBehaviour {

	[SerializeField] AudioClip wingsRoaring;

	void Start () {
		GetComponent <AudioSource> ().volume = PlayerPrefs.GetFloat ("SoundVolSettings");
	}

	public void WingsRoaringSound () {
		GetComponent <AudioSource> ().PlayOneShot (wingsRoaring);
	}
}
