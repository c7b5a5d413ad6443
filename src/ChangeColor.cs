/*
 * Edits the color of this object's Renderer material or, failing that, its Light. The three
 * setters each overwrite one channel and keep the rest, and a pointer click replaces the color
 * with a random opaque one.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ChangeColor : MonoBehaviour, IPointerClickHandler {

	void OnEnable()
	{
		
	}

	public void SetRed(float value)
	{
		OnValueChanged(value, 0);
	}

	public void SetGreen(float value)
	{
		OnValueChanged(value, 1);
	}

	public void SetBlue(float value)
	{
		OnValueChanged(value, 2);
	}


	/// <summary>
	/// Channel 0, 1 and 2 are red, green and blue, so SetGreen(0.5) keeps red and blue and sets
	/// only green to 0.5.
	/// </summary>
	public void OnValueChanged(float value, int channel)
	{
		// With neither a Renderer nor a Light, the edit starts from white but is never written
		// anywhere.
		Color newColor = Color.white;
		if (GetComponent<Renderer>() != null)
		{
			newColor = GetComponent<Renderer>().material.color;
		}
		else if (GetComponent<Light>() != null)
		{
			newColor = GetComponent<Light>().color;
		}

		newColor[channel] = value;


		if (GetComponent<Renderer>() != null)
		{
			GetComponent<Renderer>().material.color = newColor;
		}
		else if (GetComponent<Light>() != null)
		{
			GetComponent<Light>().color = newColor;
		}
	}

	public void OnPointerClick (PointerEventData data)
	{
		if (GetComponent<Renderer>() != null)
		{
			GetComponent<Renderer>().material.color = new Color(Random.value, Random.value, Random.value, 1.0f);
		}
		else if (GetComponent<Light>() != null)
		{
			GetComponent<Light>().color = new Color(Random.value, Random.value, Random.value, 1.0f);
		}
	}
}
