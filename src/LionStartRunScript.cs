/*
 * Plays a lion's start-run sequence: StartRun sets the animator flag and schedules a turn at 0.3
 * s, a forward move at 0.8 s and hiding at 2 s. Update then slerps the turn and lerps the move
 * each frame from the time each phase began.
 */
using UnityEngine;

public class LionStartRunScript : MonoBehaviour {

	[SerializeField]
	Animator animator;

	[SerializeField]
	Transform lionTransform;

	private Vector3 startRot;
	private Vector3 finishRot;
	Vector3 startPos;
	Vector3 finishPos;

	bool allowRotation;
	bool allowMovement;

	float startRotTime;
	float startMovTime;

	[SerializeField]
	Transform moveTarget;

	// Use this for initialization
	void Start () {
		finishPos = moveTarget.localPosition;
	}

	public void StartRun()
	{
		animator.SetBool ("StartRun", true);

		startRot = lionTransform.localRotation.eulerAngles;
		// The target is 170 degrees less around y; the slerp factor, elapsed time × 1.8, reaches 1
		// after about 0.56 s.
		finishRot = new Vector3 (startRot.x, startRot.y - 170, startRot.z);

		Invoke ("AllowRot", 0.3f);
		Invoke ("AllowMov", 0.8f);
		Invoke ("DeactivateLion", 2f);
	}

	void AllowRot()
	{
		allowRotation = true;
		startRotTime = Time.time;
	}

	void AllowMov()
	{
		startPos = lionTransform.localPosition;
		allowMovement = true;
		startMovTime = Time.time;
	}

	void DeactivateLion()
	{
		lionTransform.gameObject.SetActive (false);
	}
	
	void Update () {

		if (allowRotation) {
			if (lionTransform.localRotation.eulerAngles.y > finishRot.y) {
				
				Quaternion lerpedRot = Quaternion.Slerp(Quaternion.Euler(startRot), Quaternion.Euler(finishRot), (Time.time - startRotTime) * 1.8f);

				lionTransform.localRotation = lerpedRot;
			}
		}

		if (allowMovement) {
			
			if (lionTransform.localPosition.z < moveTarget.localPosition.z) {
				
				// Lerp clamps its factor at 1; at 0.6 per second the move needs about 1.67 s, and
				// when the lion is hidden at 2 s, 1.2 s have passed, giving a factor of 0.72.
				Vector3 lerpedPos = Vector3.Lerp(startPos, finishPos, (Time.time - startMovTime) * 0.6f);
				
				lionTransform.localPosition = lerpedPos;

			}
		}
	}
}
