/*
 * Resets the StartGearChange bool on the assigned Animator whenever StopGearChanging is called.
 */
using UnityEngine;

public class AnimationsEvents : MonoBehaviour {

	[SerializeField]
	Animator curAnimator=null;

	public void StopGearChanging(){
		curAnimator.SetBool ("StartGearChange", false);
	}
}
