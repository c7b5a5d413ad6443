/*
 * Picks a random background track at scene start if the saved music volume is above 0.1, applying
 * that volume to both audio sources. Otherwise it disables this object and the pause source. A
 * saved sound volume below 0.05 disables both as well, even after a track has started.
 */
using UnityEngine;

public class BgMusicController : MonoBehaviour {

	[SerializeField]
	AudioSource myAudioSource;
	[SerializeField]
	AudioSource pauseAudioSource;

	private AudioClip curBgMusic=null;
	[SerializeField]
	private AudioClip bgMusic1;
	[SerializeField]
	private AudioClip bgMusic2;
	[SerializeField]
	private AudioClip bgMusic3;
	[SerializeField]
	private AudioClip bgMusic4;
	[SerializeField]
	private AudioClip bgMusic5;
	[SerializeField]
	private AudioClip bgMusic6;
	[SerializeField]
	private AudioClip bgMusic7;

	// Use this for initialization
	void Start () {
		float musicVolumed = PlayerPrefs.GetFloat ("MusicSettings");
		if (musicVolumed > 0.1f) {
			//set music volume
			myAudioSource.volume = musicVolumed;
			pauseAudioSource.volume = musicVolumed;
			// Random.Range(0, 8) gives 0 to 7, and the default case sends 7 to bgMusic2, so that
			// track comes up in 2 of 8 draws and each other track in 1.
			int ran = Random.Range (0, 8);
			switch (ran) {
			case 0:
				curBgMusic=bgMusic1;
				break;
			case 1:
				curBgMusic=bgMusic2;
				break;
			case 2:
				curBgMusic=bgMusic3;
				break;
			case 3:
				curBgMusic=bgMusic4;
				break;
			case 4:
				curBgMusic=bgMusic5;
				break;
			case 5:
				curBgMusic=bgMusic6;
				break;
			case 6:
				curBgMusic=bgMusic7;
				break;
			default:
				curBgMusic=bgMusic2;
				break;
			}

			myAudioSource.clip = curBgMusic;
			myAudioSource.Play ();

		} else {
			gameObject.SetActive(false);
			pauseAudioSource.gameObject.SetActive(false);
		}

		if (PlayerPrefs.GetFloat ("SoundVolSettings") < 0.05f) {
			//turn off if sound is less than 5%
			gameObject.SetActive(false);
			pauseAudioSource.gameObject.SetActive(false);
		}
	}
}
