using UnityEngine;

/// <summary>
/// Both methods are empty, so the component has no runtime effect.
/// </summary>
public class TurnLightsScript : MonoBehaviour {

	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
