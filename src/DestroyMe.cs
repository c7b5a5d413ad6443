/*
 * Destroys its own GameObject through NGUITools when DestroySelf is called.
 */
using UnityEngine;

public class DestroyMe : MonoBehaviour {

	public void DestroySelf() {
        NGUITools.Destroy(this.gameObject);
    }
}
