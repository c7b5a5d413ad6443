using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the store's items; an exhaustible item's units are kept in PlayerPrefs under its id.
/// </summary>
public class StoreManager : MonoBehaviour {

    public List<StoreObject> StoreObjects = new List<StoreObject>();

    /// <summary>
    /// Spends one unit of the exhaustible item with this id and shows the units left; nothing when
    /// none is left.
    /// </summary>
    public void UseExhaustibleItem(int objectId)
    {
        StoreObject item = StoreObjects.Find(o => o.ObjectId == objectId && o.ExhaustibleType);
        if (item == null)
        {
            return;
        }

        string key = "StoreItemUnits_" + objectId;
        int units = PlayerPrefs.GetInt(key);
        if (units <= 0)
        {
            return;
        }

        units--;
        PlayerPrefs.SetInt(key, units);
        if (item.AvailableUnits != null)
        {
            item.AvailableUnits.text = units.ToString();
        }
    }
}
