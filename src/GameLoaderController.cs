/*
 * Waits 1.8 seconds, activates the assigned object through NGUITools, waits 4 more seconds and
 * loads the main menu, 5.8 seconds in all.
 */
using UnityEngine;
using System.Collections;

public class GameLoaderController : MonoBehaviour {

	[SerializeField]
	GameObject bikeMoveBySound_GO;

	// Use this for initialization
	IEnumerator Start () {
		
		yield return new WaitForSeconds(1.8f);

		NGUITools.SetActive (bikeMoveBySound_GO, true);
		yield return new WaitForSeconds(4f);

		Application.LoadLevel ("MainMenu");
	}
	
}
