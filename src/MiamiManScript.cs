/*
 * Drives a roadside pedestrian from its distance to Player on each fixed step. Inside
 * signalDistance it walks, and beyond it it idles, clears fright and is pinned back to its start
 * y-rotation and x/y position. Inside visibleDistance the mesh renders with a random texture
 * chosen once per entry into range. A trigger hit by Player switches the animator to fright and
 * plays one of two sounds. With the defaults, at 45 units the man is visible but idle.
 */
using UnityEngine; 

public class MiamiManScript : MonoBehaviour {

	private Animator anim;
	private float startYRot;
	private Vector3 startPos;
	[SerializeField] private float signalDistance = 30.0f;
	[SerializeField] private float visibleDistance = 60.0f;
	private Transform player;

	[SerializeField] private AudioClip frightSound_1;
	[SerializeField] private AudioClip frightSound_2;

	[SerializeField] private Renderer manMesh;
	[SerializeField] private Texture texture_1;
	[SerializeField] private Texture texture_2;
	[SerializeField] private Texture texture_3;
	[SerializeField] private Texture texture_4;

	private bool allowChangeTexture = true;
	private float delay = 0.1f;
	private float nextIterTime;

	void Start ()
	{
		anim = gameObject.GetComponent<Animator>();
		startYRot = transform.localRotation.eulerAngles.y;
		startPos = transform.localPosition;
		player = GameObject.Find ("Player").transform;

		GetComponent<AudioSource> ().volume = PlayerPrefs.GetFloat ("SoundVolSettings");
	}





	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.name == "Player") {
			anim.SetBool ("AllowWalk", false);
			anim.SetBool ("AllowIdle", false);
			anim.SetBool ("AllowFright", true);


			// Random.Range with int arguments excludes the maximum, so this gives 0 or 1.
			int soundNum = Random.Range (0, 2);
			switch (soundNum) {
			case 0:
				GetComponent<AudioSource> ().PlayOneShot (frightSound_1);
				break;

			case 1:
				GetComponent<AudioSource> ().PlayOneShot (frightSound_2);
				break;

			}
		}
	}





	/*
	 * 
	 * on fixed update
	 * 
	 */
	void FixedUpdate ()
	{
		// get player distance
		float playerDistance = Vector3.Distance (transform.position, player.transform.position);


		if (playerDistance < signalDistance) {
			// then do idle/run anims
			anim.SetBool ("AllowWalk", true);
			anim.SetBool ("AllowIdle", false);

			// While AllowFright is set the pinning is skipped; x and z of position and rotation
			// are never pinned.
			if (!anim.GetBool ("AllowFright")) {
				// Keeps the current x and z angles; only the y angle is reset to the start value.
				transform.localRotation = Quaternion.Euler (new Vector3 (transform.localRotation.eulerAngles.x, startYRot, transform.localRotation.eulerAngles.z));
				transform.localPosition = new Vector3 (startPos.x, startPos.y, transform.localPosition.z);
			}

		} else {
			anim.SetBool ("AllowWalk", false);
			anim.SetBool ("AllowIdle", true);
			// Leaving signal range clears fright, so the next approach starts from walking.
			anim.SetBool ("AllowFright", false);
			transform.localRotation = Quaternion.Euler (new Vector3 (transform.localRotation.eulerAngles.x, startYRot, transform.localRotation.eulerAngles.z));
			transform.localPosition = new Vector3 (startPos.x, startPos.y, transform.localPosition.z);
		}


		if (playerDistance < visibleDistance) {
			manMesh.enabled = true;

			if (allowChangeTexture) {
				// Gives 0 to 3, one per texture.
				int textureNum = Random.Range (0, 4);
				switch (textureNum) {
				case 0:
					manMesh.material.mainTexture = texture_1;
					break;
				case 1:
					manMesh.material.mainTexture = texture_2;
					break;
				case 2:
					manMesh.material.mainTexture = texture_3;
					break;
				case 3:
					manMesh.material.mainTexture = texture_4;
					break;
				}

				// Blocks re-picking while in range; reset on leaving range so each new entry rolls
				// again.
				allowChangeTexture = false;
			}
		} else {
			allowChangeTexture = true;
			manMesh.enabled = false;
		}

	}


}// end of its.
