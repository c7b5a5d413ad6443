/*
 * Serializable data for one store item: identity, text, price, purchase limits, and the UI object
 * and text showing available units.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class StoreObject {

    #region Public Props

    public string Name;
    public int ObjectId;
    public string Description;
    public float price;
    public bool ExhaustibleType;
    public float MaxUnitPurchase;
    bool isBought = false;

    //UI Stuff!
    public GameObject UI;
    public Text AvailableUnits;

    #endregion Public Props

}
