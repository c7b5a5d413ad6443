/*
 * Keeps pools of inactive obstacle cars. Awake reads the saved game mode and, outside police
 * pursuit mode, drops the last obstacle type. Start then instantiates poolAmount hidden copies of
 * each remaining prefab, parents them here, and collects every copy into one flat carList.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class poolCarObstacle
{
	public GameObject carPrefab;
	public List<GameObject> pool = new List<GameObject>(); 
	public int poolAmount = 5;
}
	
[Serializable]
public class CarPoolManager : MonoBehaviour
{
	public List<poolCarObstacle> obstacles = new List<poolCarObstacle>();
	public List<GameObject> carList = new List<GameObject>();
	private int typeOfGameMode = 1;
	
	private void Awake ()
	{
		string gameMode = PlayerPrefs.GetString ("CurGamenMode");
		switch (gameMode) {
		case "OneWayMode":
			typeOfGameMode = 0;
			break;
		case "TwoWayMode":
			typeOfGameMode = 1;
			break;
		case "PolicePursuitMode":
			typeOfGameMode = 2;
			break;
		case "TimeTrialMode":
			typeOfGameMode = 3;
			break;
		default:
			typeOfGameMode = 0;
			break;
		}
		// Awake runs before Start, so the removed entry is never pooled; obstacles must hold at
		// least one entry or RemoveAt(-1) throws.
		if (typeOfGameMode != 2)
			obstacles.RemoveAt (obstacles.Count - 1);
		
	}
	
	private void Start ()
	{
		for (int i = 0; i < obstacles.Count; i++) {
			for (int j = 0; j < obstacles [i].poolAmount; j++) {
				obstacles [i].pool.Add((GameObject)Instantiate (obstacles [i].carPrefab, Vector3.zero, Quaternion.identity));
				// pool[j] is the copy just added only while each pool list starts empty.
				obstacles [i].pool [j].transform.parent = transform;
				obstacles [i].pool[j].SetActive (false);
				obstacles [i].pool [j].name = obstacles [i].carPrefab.name;
				carList.Add (obstacles [i].pool [j]);
			}
		}
	}
			
}
