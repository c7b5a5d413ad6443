/*
 * Water obstacle that ends the run when anything enters its trigger. It plays a splash sound,
 * records the game-over type, kills the player, then slides the player toward this object's
 * position. The slide runs on each physics step, and the first step after the hit also places and
 * shows the splash particles.
 */
using UnityEngine;

public class WaterObstacle : MonoBehaviour {

    PlayerControls pc;
    GameObject player;

    [SerializeField] AudioClip lionWaterSplash;

    bool allowFalling;

    [SerializeField] GameObject splashParticles;
    [SerializeField] ObstaclesTypeCol_GameOver obstaclesTypeCol_GameOver;

    //Falling
    float startFallingTime;
    Vector3 newFallingPos = Vector3.zero;
    Vector3 startLionPos = Vector3.zero;

    bool allowGetTime = true;

    void Start () {
        player = GameObject.Find ("Player");
        pc = player.GetComponent <PlayerControls>();

        GetComponent <AudioSource>().volume = PlayerPrefs.GetFloat ("SoundVolSettings");
    }

    /// <summary>
    /// No collider filter is applied, so any object entering the trigger starts this sequence.
    /// </summary>
    void OnTriggerEnter (Collider col) {

        GetComponent <AudioSource> ().PlayOneShot (lionWaterSplash);
        obstaclesTypeCol_GameOver.SetGameOverType();
        pc.Die ();
        allowFalling = true;
    }

    void FixedUpdate () {
        if (allowFalling) {
            // The start time and start position are captured only once, on the first fixed step
            // after the hit. Later steps interpolate from them.
            if (allowGetTime) {
                startFallingTime = Time.fixedTime;
                startLionPos = player.transform.position;
                allowGetTime = false;
                splashParticles.transform.position = startLionPos;
                Vector3 curParcPos = splashParticles.transform.localPosition;
                // Only the local y is forced to 0.72. x and z stay at the player's position.
                curParcPos = new Vector3 (curParcPos.x, 0.72f, curParcPos.z);
                splashParticles.transform.localPosition = curParcPos;
                splashParticles.SetActive (true);
            }
            // The interpolation factor grows by 0.2 per second, so the player reaches this
            // object's position after 5 seconds. Lerp clamps it there afterwards. For example, 2
            // seconds in gives 0.4 of the way.
            newFallingPos = Vector3.Lerp (startLionPos, transform.position,  (Time.fixedTime - startFallingTime)*0.2f);
            player.transform.position = newFallingPos;
        }
    }
}
