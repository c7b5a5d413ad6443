/*
 * When SetActive is called, sets the target object's active state to the activate flag. If no
 * target is assigned, Start falls back to this object.
 */
using UnityEngine;

public class SetActiveGO : MonoBehaviour {

    public GameObject target;
    public bool activate = true;

	void Start () {
		if(target == null)
			target = this.gameObject;
	}
	
	public void SetActive () {
		target.SetActive (activate);
	}
}
