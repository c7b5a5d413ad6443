/*
 * Turns on one randomly picked object from the items list each time this component is enabled, and
 * turns every item off again when it is disabled. With allowEmptyChoice set, a pick happens only
 * some of the time, so nothing may appear. Items tagged "HighEndVideoSettingsElmnt" are shown only
 * when the saved GraphicsSettings value is above 0. At value 1 their "FastShadowProjector" child
 * is switched off.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Randomizator : MonoBehaviour {

	[SerializeField] List<GameObject> items = new List<GameObject>();
	public bool allowEmptyChoice;

	void OnEnable () {
		if(allowEmptyChoice){
			// The integer Range excludes its upper bound, so this yields 0, 1 or 2, and only 1
			// leads to a pick: about one chance in three.
			int allowCount = UnityEngine.Random.Range ( 0, 3 );

			if (allowCount == 1) {
				// The items list must not be empty, since Range(0, 0) returns 0 and items[0] would
				// then be read.
				int index = UnityEngine.Random.Range (0, items.Count);
				if(items[index].tag == "HighEndVideoSettingsElmnt"){
					if (PlayerPrefs.GetInt ("GraphicsSettings") > 0) {
						items [index].SetActive (true);
						if(PlayerPrefs.GetInt ("GraphicsSettings") == 1){
							Transform shadowTransform = items [index].transform.FindChild ("FastShadowProjector");
								if(shadowTransform != null){
								shadowTransform.gameObject.SetActive(false);
									print("worked!!!!!!!");
								}
						}

					}
				}
				else{
					items [index].SetActive (true);
				}
			}
		}
		else{
			// Without allowEmptyChoice exactly one item is always picked, under the same graphics
			// rules as above.
			int index = UnityEngine.Random.Range (0, items.Count);
			if(items[index].tag == "HighEndVideoSettingsElmnt"){
				if (PlayerPrefs.GetInt ("GraphicsSettings") > 0) {
					items [index].SetActive (true);
					if(PlayerPrefs.GetInt ("GraphicsSettings") == 1){
						Transform shadowTransform = items [index].transform.FindChild ("FastShadowProjector");
						if(shadowTransform != null){
							shadowTransform.gameObject.SetActive(false);
						}
					}
				}
			}
			else{
				items [index].SetActive (true);
			}
		}
	}

	void OnDisable () {
		// Clearing every item here means the next OnEnable starts from nothing shown before
		// picking again.
		foreach (GameObject item in items) {
			if (item.activeSelf)
				item.SetActive (false);
		}
	}
}
