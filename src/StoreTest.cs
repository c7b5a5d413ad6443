/*
 * On Start, calls UseExhaustibleItem(100) once on the assigned StoreManager; Update does nothing.
 */
using UnityEngine;

public class StoreTest : MonoBehaviour {

    #region Public Variables

    public StoreManager StoreManagerScript;

    #endregion Public Variables

    #region MonoBehaviour Callbacks

    void Start()
    {
        StoreManagerScript.UseExhaustibleItem(100);
    }

    void Update () {
	
	}
	
	#endregion 
}
