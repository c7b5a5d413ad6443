/*
 * Declares a PlayerControls reference and a serialized meat group, with no behaviour.
 */
using UnityEngine;

public class MeatForFlyState : MonoBehaviour {

	private PlayerControls playerControls;
	[SerializeField] private GameObject meatGroups;
}
