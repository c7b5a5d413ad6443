/*
 * Plays the assigned clip once whenever a collider tagged Player enters this trigger.
 */
using UnityEngine;

public class CheckPointSound : MonoBehaviour
{
	[SerializeField] private AudioSource audioSource;
	[SerializeField] private AudioClip winFastJetSound;
	
	void OnTriggerEnter(Collider col)
	{
		if(col.tag == "Player")
		{
			audioSource.PlayOneShot(winFastJetSound);
		}
	}
}
