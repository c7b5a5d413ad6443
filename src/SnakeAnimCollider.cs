/*
 * Child trigger that asks the parent SnakeHit to start its attack animation when the object named
 * "Player" enters. It then disables its own collider, so it fires only once.
 */
using UnityEngine;

public class SnakeAnimCollider : MonoBehaviour {

    void OnTriggerEnter (Collider col) {
        if (col.gameObject.name == "Player") {
            transform.parent.GetComponent<SnakeHit> ().startAttackAnim = true;
            GetComponent<Collider>().enabled = false;
        }
    }
}
