/*
 * A crown or wings pickup becomes visible on enable only if more than 30 seconds have passed since
 * the last pickup of its type and a one-in-three roll succeeds. When the Player touches it, it
 * adds a piece to the controller, stamps the pickup time, and hides every pickup carrying that
 * type's tag.
 */
using UnityEngine;

public class CrownWingsPowerUps : MonoBehaviour {
    CrownAndWingsController crownAndWingsController;

    public enum Type {
        Crown,
        Wings
    }

    public Type type;

    Renderer myRenderer;
    Collider myCollider;

    GameObject particles;

    private void Awake()
    {
        // This needs an object named CROWN_WINGS_CONTROLLER in the scene and a first child that
        // holds the particles.
        crownAndWingsController = GameObject.Find("CROWN_WINGS_CONTROLLER").GetComponent<CrownAndWingsController>();
        myRenderer = gameObject.GetComponent<Renderer>();
        myCollider = gameObject.GetComponent<Collider>();
        particles = transform.GetChild(0).gameObject; 
    }

    private void OnEnable()
    {
        if (type == Type.Wings) {
            // The stamps start at 0, so nothing shows in the first 30 s of Time.time. The integer
            // Random.Range excludes 3, so rand is 0, 1 or 2 and only 2 shows the pickup.
            float sinceLastPickup = Time.time - crownAndWingsController.lastCollectedWingsTime;
            if (sinceLastPickup > 30)
            {
                int rand = Random.Range(0, 3);
                if (rand == 2)
                {
                    myCollider.enabled = true;
                    myRenderer.enabled = true;
                    particles.SetActive(true);
                }
                else
                {
                    myCollider.enabled = false;
                    myRenderer.enabled = false;
                    particles.SetActive(false);
                }
            }
            else {
                // Turning the collider off along with the renderer means a hidden pickup can't be
                // collected during the cooldown.
                myCollider.enabled = false;
                myRenderer.enabled = false;
                particles.SetActive(false);
            }
        }
        else if (type == Type.Crown)
        {
            float sinceLastPickup = Time.time - crownAndWingsController.lastCollectedCrownTime;
            if (sinceLastPickup > 30)
            {
                int rand = Random.Range(0, 3);
                if (rand == 2)
                {
                    myCollider.enabled = true;
                    myRenderer.enabled = true;
                    particles.SetActive(true);
                }
                else
                {
                    myCollider.enabled = false;
                    myRenderer.enabled = false;
                    particles.SetActive(false);
                }
            }
            else
            {
                myCollider.enabled = false;
                myRenderer.enabled = false;
                particles.SetActive(false);
            }
        }
    }

    private void OnTriggerEnter(Collider col)
    {
        // Only a collider whose GameObject is named Player triggers the pickup.
        if (col.name == "Player")
        {
            if (type == Type.Wings) {
                crownAndWingsController.AddWingsPieses();
                crownAndWingsController.lastCollectedWingsTime = Time.time;
                GameObject[] wingsPowerUps;
                // Hiding every tagged pickup stops other copies already shown from being collected
                // as well.
                wingsPowerUps = GameObject.FindGameObjectsWithTag("WingsCoin");
                foreach (GameObject i in wingsPowerUps) {
                    i.GetComponent<Renderer>().enabled = false;
                    i.GetComponent<Collider>().enabled = false;
                    i.transform.GetChild(0).gameObject.SetActive(false);
                }
            }
            else if (type == Type.Crown)
            {
                crownAndWingsController.AddCrownPieses();
                crownAndWingsController.lastCollectedCrownTime = Time.time;
                GameObject[] wingsPowerUps;
                wingsPowerUps = GameObject.FindGameObjectsWithTag("CrownCoin");
                foreach (GameObject i in wingsPowerUps)
                {
                    i.GetComponent<Renderer>().enabled = false;
                    i.GetComponent<Collider>().enabled = false;
                    i.transform.GetChild(0).gameObject.SetActive(false);
                }
            }

            // This one is hidden too, and the sound plays through the controller's AudioSource.
            myCollider.enabled = false;
            myRenderer.enabled = false;
            particles.SetActive(false);
            crownAndWingsController.PlayPowerUpsSound();
        }
    }
}
