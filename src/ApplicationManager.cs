/*
 * Exposes a Quit method that asks the Unity player to close.
 */
using UnityEngine;

public class ApplicationManager : MonoBehaviour
{
	public void Quit()
	{
		Application.Quit();
	}
}
