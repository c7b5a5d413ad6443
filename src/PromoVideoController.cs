/*
 * Coroutine that sets quality level 2 and shows four bike objects in turn: the first for 10
 * seconds, the next two for 15 each, and the last stays on.
 */
using UnityEngine;
using System.Collections;

public class PromoVideoController : MonoBehaviour {

	[SerializeField] private GameObject bike1, bike2, bike3, bike4;

	IEnumerator Start () {

		QualitySettings.SetQualityLevel(2);

		bike1.SetActive(true);
		yield return new WaitForSeconds(10);
		bike1.SetActive(false);
		bike2.SetActive(true);
		yield return new WaitForSeconds(15);
		bike2.SetActive(false);
		bike3.SetActive(true);
		yield return new WaitForSeconds(15);
		bike3.SetActive(false);
		bike4.SetActive(true);

	}

}
