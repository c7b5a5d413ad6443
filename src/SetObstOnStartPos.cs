/*
 * Records each obstacle's local position at Start and puts the obstacles back at those positions
 * every time this object is re-enabled.
 */
using System.Collections.Generic;
using UnityEngine;

public class SetObstOnStartPos : MonoBehaviour {

	[SerializeField]GameObject[] obstacles;

	List<Vector3> startPositions = new List <Vector3> ();
	bool allowNewSets;

	void Start () {
		for (int i = 0; i < obstacles.Length; i++) {
			startPositions.Add (obstacles[i].transform.localPosition);
		}
		allowNewSets = true;
	}

	void OnEnable () {
		// OnEnable runs before Start on the first enable, while startPositions is still empty. The
		// flag blocks the reset until Start has filled the list, so indexes match obstacles.
		if (allowNewSets) {
			for (int i = 0; i < obstacles.Length; i++) {
				obstacles [i].transform.localPosition = startPositions [i];
			}
		}
	}
}
