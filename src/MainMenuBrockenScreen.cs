/*
 * Picks two different broken-screen objects at Start and shows each one when its Show call comes.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainMenuBrockenScreen : MonoBehaviour {

	[SerializeField]
	GameObject[] brokenTextures;

	GameObject _1st_Texture;
	GameObject _2nd_Texture;

	// Use this for initialization
	void Start () {
	
		// Needs at least two entries, because the second pick comes from a list without the first;
		// for example, with 4 textures and a first index of 2, the second is one of indices 0, 1
		// or 3.
		int _1st_Random = Random.Range (0, brokenTextures.Length);
		_1st_Texture = brokenTextures [_1st_Random];

		List<GameObject> curRandom = new List<GameObject> ();
		for (int i = 0; i < brokenTextures.Length; i++) {
			if(i != _1st_Random)
				curRandom.Add(brokenTextures[i]);
		}

		int _2nd_Random = Random.Range (0, curRandom.Count);
		_2nd_Texture = curRandom [_2nd_Random];
	}

	public void Show1stBreakage() {
		NGUITools.SetActive (_1st_Texture, true);
	}

	public void Show2ndBreakage() {
		NGUITools.SetActive (_2nd_Texture, true);
	}
}
