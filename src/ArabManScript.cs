/*
 * Drives a character's animator from the player's distance. Beyond signalDistance the character
 * idles and is snapped back to its start rotation and x/y position; inside that range it walks.
 * Touching the player switches it to a fright state with one of two random sounds, and only local
 * z is left free to change.
 */
using UnityEngine;

public class ArabManScript : MonoBehaviour {
	
	private Animator anim;
	private float startYRot;
	private Vector3 startPos;
	private Transform player;
	[SerializeField]
	private float signalDistance=30;
	
	[SerializeField]
	private AudioClip frightSound_1=null;
	[SerializeField]
	private AudioClip frightSound_2=null;

	// Use this for initialization
	void Start () {
		anim=gameObject.GetComponent<Animator>();

		startYRot = transform.localRotation.eulerAngles.y;

		startPos = transform.localPosition;

		player = GameObject.Find ("Player").transform;
		// PlayerPrefs.GetFloat returns 0 for an unset key, so the character is silent until a
		// sound volume has been saved.
		GetComponent<AudioSource> ().volume = PlayerPrefs.GetFloat("SoundVolSettings");
	}

	void OnTriggerEnter(Collider col){
		if (col.gameObject.name == "Player") {
			anim.SetBool("AllowWalk", false);
			anim.SetBool("AllowIdle", false);
			anim.SetBool("AllowFright", true);

			// Random.Range with ints excludes the upper bound, so this yields 0 or 1 and each
			// sound has an even chance.
			int ran = Random.Range(0,2);
			if (ran==0){
				GetComponent<AudioSource>().PlayOneShot(frightSound_1);
			} else if(ran==1){
				GetComponent<AudioSource>().PlayOneShot(frightSound_2);}
		}
	}

	void FixedUpdate () {
		float distance=Vector3.Distance(transform.position, player.transform.position);
		if(distance < signalDistance){
			anim.SetBool("AllowWalk", true);
			anim.SetBool("AllowIdle", false);
			// While frightened the reset is skipped, letting the fright animation move and turn
			// the character; the flag is cleared only once the player is out of range again.
			if(!anim.GetBool("AllowFright")){
				transform.localRotation = Quaternion.Euler(new Vector3(transform.localRotation.eulerAngles.x, startYRot, transform.localRotation.eulerAngles.z));
				transform.localPosition = new Vector3(startPos.x, startPos.y, transform.localPosition.z);}
		} else {
			anim.SetBool("AllowWalk", false);
			anim.SetBool("AllowIdle", true);
			anim.SetBool("AllowFright", false);
			transform.localRotation = Quaternion.Euler(new Vector3(transform.localRotation.eulerAngles.x, startYRot, transform.localRotation.eulerAngles.z));
			transform.localPosition = new Vector3(startPos.x, startPos.y, transform.localPosition.z);}

	}
}
