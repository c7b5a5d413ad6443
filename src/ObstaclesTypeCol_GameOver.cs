/*
 * Stores which obstacle kind this object is and writes that enum name to GameOverType on request.
 */
using UnityEngine;

public class ObstaclesTypeCol_GameOver : MonoBehaviour {

	public enum CollisionType {
		Stone,
		Water,
		Animal,
		Snake,
		Fallen,
		Caged
	}

	public CollisionType collisionType;

	public void SetGameOverType ()
	{
		PlayerPrefs.SetString ("GameOverType", collisionType.ToString ());
	}
}
