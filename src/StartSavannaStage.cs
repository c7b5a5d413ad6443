/*
 * Controls the automatic start of the stage from saved PlayerPrefs flags. Awake derives
 * AllowPlayJungle from whether the tutorial key exists. Start hides the start label when
 * AllowStartBtnJungle is 0. FixedUpdate then presses the start button once when both flags allow
 * it.
 */
using UnityEngine;

public class StartSavannaStage : MonoBehaviour {

	[SerializeField] UILabel startGameLbl;
	[SerializeField] GameUIBtnsScript startBtnUIBtnsScript;

	bool allowStart = true;


	void Awake () {
		// Only the presence of the key matters here, not its stored value.
		if(!PlayerPrefs.HasKey ("AllowShowTutorial")){
			PlayerPrefs.SetInt ("AllowPlayJungle", 0);
		}
		else{
			PlayerPrefs.SetInt ("AllowPlayJungle", 1);
		}
	}
	
	void Start () {
		// GetInt returns 0 for a missing key, so an unset AllowStartBtnJungle also hides the label
		// and its first child.
		if(PlayerPrefs.GetInt ("AllowStartBtnJungle") == 0){
			startGameLbl.enabled = false;
			NGUITools.SetActive (startGameLbl.transform.GetChild (0).gameObject, false);
		}
	}

	public void FixedUpdate () {
		if (allowStart && PlayerPrefs.GetInt ("AllowStartBtnJungle") == 0 && PlayerPrefs.GetInt ("AllowPlayJungle") == 1) {
			startBtnUIBtnsScript.StartGameBtn ();
			// Cleared right after the call, so StartGameBtn runs at most once per scene.
			allowStart = false;
		}
	}
}
