/*
 * In Awake, builds the level from PlayerPrefs. CurLocationMode selects which start road and world
 * manager prefab to instantiate, and City also turns the directional light. Time trial mode adds a
 * time trial controller. MotorbikeName then picks the motorbike prefab, which is instantiated and
 * named Player. Doing this in Awake places Player before the scene's Start methods, where the
 * shown scripts look it up by that name.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelLoader : MonoBehaviour {

	// prefabs
	[SerializeField] private GameObject roadStraightHighway_Start;
	[SerializeField] private GameObject roadStraightDesert_Start;
	[SerializeField] private GameObject roadStraightCity_Start;

	// world manager
	[SerializeField] private GameObject worldManagerHighway;
	[SerializeField] private GameObject worldManagerDesert;
	[SerializeField] private GameObject worldManagerCity;

	// #extra -- directional light
	[SerializeField] private Transform dirLight_T;
	// #endExtra

	// #extra
	[SerializeField] private GameObject timeTrialController_GO;
	// #endExtra


	[SerializeField] private GameObject vespaMotorbikePrefab;
	[SerializeField] private GameObject yamahaYzf750rMotorbikePrefab;
	[SerializeField] private GameObject harleyDavidsonNRMotorbikePrefab;
	[SerializeField] private GameObject SUZUKI_DR200SMotorbikePrefab;
	[SerializeField] private GameObject BMW1100SMotorbikePrefab;
	[SerializeField] private GameObject rearUpBtn_GO;


	private static Dictionary<string, int> di;

	private void Awake() {
		// if it is highway
		if (PlayerPrefs.GetString ("CurLocationMode") == "Highway") {

			// An unrecognised location creates no road and no world manager.
			GameObject roadInstance = Instantiate (roadStraightHighway_Start) as GameObject;
			roadInstance.name = "RoadStraightHighway_Start";

			GameObject worldManagerInstance = Instantiate (worldManagerHighway) as GameObject;
			// Renaming drops the "(Clone)" suffix Instantiate adds, so lookups by the prefab's own
			// name find the instance.
			worldManagerInstance.name = worldManagerHighway.name;


		// if it is desert
		} else if (PlayerPrefs.GetString ("CurLocationMode") == "Desert") {

			GameObject roadInstance = Instantiate (roadStraightDesert_Start) as GameObject;
			roadInstance.name = "RoadStraightDesert_Start";

			GameObject worldManagerInstance = Instantiate (worldManagerDesert) as GameObject;
			worldManagerInstance.name = "WorldManagerDesert";


		// if it is city
		} else if (PlayerPrefs.GetString ("CurLocationMode") == "City") {

			GameObject roadInstance = Instantiate (roadStraightCity_Start) as GameObject;
			roadInstance.name = "RoadStraightCity_Start";

			GameObject worldManagerInstance = Instantiate (worldManagerCity) as GameObject;
			worldManagerInstance.name = "WorldManagerCity";


			// #extra -- directional light
			dirLight_T.eulerAngles = new Vector3 (33.48f, 159.12f, -7.05f);
			// #endExtra
		}


		// if it's time trial mode - activate time trial controller
		if (PlayerPrefs.GetString ("CurGamenMode") == "TimeTrialMode") {
			GameObject ttController = Instantiate (timeTrialController_GO) as GameObject;
			// Keeps the prefab's name so a lookup such as GameObject.Find("TimeTrialController")
			// in MultiplierScoreTrigger can match it.
			ttController.name = timeTrialController_GO.name;
		}



		// Without a MotorbikeName key no Player is created at all.
		if (PlayerPrefs.HasKey ("MotorbikeName")) {

			string mName = PlayerPrefs.GetString ("MotorbikeName");
			switch (mName) {
			case "Vespa":
				GameObject mInstance_1 = Instantiate (vespaMotorbikePrefab) as GameObject;
				mInstance_1.name = "Player";
				break;

			case "SUZUKIDR200S":
				GameObject mInstance_2 = Instantiate (SUZUKI_DR200SMotorbikePrefab) as GameObject;
				mInstance_2.name = "Player";
				break;

			case "YamahaYZF750R":
				GameObject mInstance_3 = Instantiate (yamahaYzf750rMotorbikePrefab) as GameObject;
				mInstance_3.name = "Player";
				break;

			case "HarleyDavidsonNR":
				GameObject mInstance_4 = Instantiate (harleyDavidsonNRMotorbikePrefab) as GameObject;
				mInstance_4.name = "Player";

				NGUITools.SetActive (rearUpBtn_GO, false); // hide rear up button for Harley
				break;

			case "BMW1100R":
				GameObject mInstance_5 = Instantiate (BMW1100SMotorbikePrefab) as GameObject;
				mInstance_5.name = "Player";
				break;

			// Any name not listed falls back to the Yamaha prefab.
			default:
				GameObject mInstance_0 = Instantiate (yamahaYzf750rMotorbikePrefab) as GameObject;
				mInstance_0.name = "Player";
				break;
			}

		}
	}
}// end of its.
