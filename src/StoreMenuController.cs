/*
 * Store menu skeleton: Start calls UpdateCollections, and that method and both public handlers
 * have empty bodies.
 */
using UnityEngine;

public class StoreMenuController : MonoBehaviour {


	private float nextIterationTime;  
	Color disabledColor = new Color(128f,128f,128f,255f);


	private float delay = 0.25f;

	void Start () {

		UpdateCollections();
	}


	public void ChangeMeatToOneCrown(){
		
	}
	public void ChangeMeatToOneWings(){
		
	}

	void UpdateCollections (){


	}
	

	void FixedUpdate () {



	}
}
