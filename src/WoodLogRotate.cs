/*
 * Resets the local rotation to 90 degrees about y each time the object is enabled.
 */
using UnityEngine;

public class WoodLogRotate : MonoBehaviour {

    void OnEnable () {
        transform.localRotation = Quaternion.Euler(0.0f,90.0f,0.0f);
    }
}
