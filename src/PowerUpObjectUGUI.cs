/*
 * A trigger pickup that, when an object named Player enters, activates its PowerUpType on that
 * player's PlayerPoweUpsUGUI and drops itself ten units.
 */
using UnityEngine;

public class PowerUpObjectUGUI : MonoBehaviour {

	private PlayerPoweUpsUGUI pu;

	public PlayerPoweUpsUGUI.State PowerUpType;

	// Use this for initialization
	private void Start()
	{
		pu = GameObject.Find("Player").GetComponent<PlayerPoweUpsUGUI>();
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.name == "Player")
		{
			pu.ActivateState(PowerUpType);
			transform.position -= new Vector3(0, 10, 0);
		}
	}
}
