/*
 * Flips this object's own active flag each time ToggleActive is called.
 */
using UnityEngine;

public class ActiveStateToggler : MonoBehaviour
{
	public void ToggleActive()
	{
		gameObject.SetActive(!gameObject.activeSelf);
	}
}
