/*
 * Makes this character attack when the object named "Player" enters its trigger, playing one of
 * two fright clips picked at random at the saved sound volume. In FixedUpdate it clears the attack
 * flag once the player is more than signalDistance (default 60) away.
 */
using UnityEngine;

public class ZuluManScript : MonoBehaviour {

    private Transform player;

    [SerializeField]
    private Animator anim;
    [SerializeField]
    private AudioClip frightSound_1;
    [SerializeField]
    private AudioClip frightSound_2;

    [SerializeField]
    private float signalDistance = 60f;

	void Start () {
        player = GameObject.Find("Player").transform;
        this.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SoundVolSettings");
	}

    private void OnTriggerEnter(Collider col)
    {
        
        if (col.gameObject.name == "Player")
        {
            anim.SetBool("AllowAttack", true);

            // Integer Random.Range excludes its upper bound, so 0 and 1 are equally likely and
            // each clip has even odds.
            int soundInd = Random.Range(0, 2);

            if (soundInd == 0)
            {
                this.GetComponent<AudioSource>().PlayOneShot(frightSound_1);
            }
            else if(soundInd == 1)
            {
                this.GetComponent<AudioSource>().PlayOneShot(frightSound_2);
            }

            
        }

    }


    void FixedUpdate()
    {
        float distBetween = Vector3.Distance(transform.position, player.transform.position);

        if (distBetween > signalDistance && anim.GetBool("AllowAttack"))
        {
            anim.SetBool("AllowAttack", false);
        }
        
    }


}
