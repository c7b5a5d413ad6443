/*
 * Each time enabled, every listed obstacle is shown or hidden with even odds; on disable all are
 * reactivated.
 */
using UnityEngine;

public class RandomActivator : MonoBehaviour {

	[SerializeField] private GameObject[] roadObstacles;

	void OnEnable ()
	{
		foreach (GameObject road in roadObstacles) {
			// Gives 0 or 1, since the upper bound is excluded.
			int r = Random.Range (0, 2);
			if (r == 0) {
				road.SetActive (true);
			} else {
				road.SetActive (false);
			}
		}
	}




	void OnDisable ()
	{
		foreach (GameObject road in roadObstacles) {
			road.SetActive (true);
		}
	}
}
