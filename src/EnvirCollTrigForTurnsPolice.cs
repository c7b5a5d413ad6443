/*
 * Keeps the same occupancy list as the general trigger but counts only Car-tagged objects, so the
 * player's bike never blocks a turn; CheckObstclesForTurn is true while any is listed. Inactive
 * entries are purged each physics step, and CarsObstaclesMovementPolice clears the list when it is
 * disabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnvirCollTrigForTurnsPolice : MonoBehaviour
{
	[SerializeField] Collider myCollider;	
	public List<GameObject> triggeredCars = new List<GameObject>();
	
	
	private void OnTriggerEnter(Collider col)
	{
		if(col.tag == "Car")
		{
			if(!triggeredCars.Contains(col.gameObject))
			{
				triggeredCars.Add(col.gameObject);
			}
		}
	}
	
	
	private void OnTriggerExit(Collider col)
	{
		if(col.tag == "Car")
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
