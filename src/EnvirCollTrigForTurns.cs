/*
 * Keeps a list of objects tagged Car or Player inside this trigger, and CheckObstclesForTurn
 * reports true while that list is non-empty. Each physics step drops entries whose objects became
 * inactive, and disabling clears the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnvirCollTrigForTurns : MonoBehaviour
{
	[SerializeField] Collider myCollider;	
	public List<GameObject> triggeredCars = new List<GameObject>();
	
	
	private void OnTriggerEnter(Collider col)
	{
		if(col.tag == "Car" || col.tag == "Player")
		{
			// The Contains check lists each object only once.
			if(!triggeredCars.Contains(col.gameObject))
			{
				triggeredCars.Add(col.gameObject);
			}
		}
	}
	
	
	private void OnTriggerExit(Collider col)
	{
		if(col.tag == "Car" || col.tag == "Player")
		{
			if(triggeredCars.Contains(col.gameObject))
			{
				triggeredCars.Remove(col.gameObject);
			}
		}
	}	
	
	
	
	public bool CheckObstclesForTurn ()
	{
		if(triggeredCars.Count > 0)
		{
			return true;
		}
		return false;
	}
	
	
	private void OnDisable()
	{
		triggeredCars.Clear();		
	}
	
	
	private void FixedUpdate ()
	{
		CheckDeactivatedCars();
	}
	
	private void CheckDeactivatedCars ()
	{
		for(int i = 0; i < triggeredCars.Count; i++)
		{
			if(triggeredCars[i].activeInHierarchy == false)
			{
				triggeredCars.RemoveAt(i);
			}
		}
		
	}
	
}
