using UnityEngine;

public class SoudController : MonoBehaviour
{
	public enum EngineAudioOptions { // Options for the engine audio
		Simple, // Simple style audio
		FourChannel // Four Channel audio
	}


	public EngineAudioOptions engineSoundStyle = EngineAudioOptions.FourChannel; // Set the default audio options to be four channel
	[SerializeField]
	private AudioClip lowAccelClip; // Audio clip for low acceleration
	[SerializeField]
	private AudioClip lowDecelClip; // Audio clip for low deceleration
	[SerializeField]
	private AudioClip highAccelClip; // Audio clip for high acceleration
	public float pitchMultiplier = 1f; // Used for altering the pitch of audio clips
	public float lowPitchMin = 1f; // The lowest possible pitch for the low sounds
	public float lowPitchMax = 6f; // The highest possible pitch for the low sounds
	public float highPitchMultiplier = 0.25f; // Used for altering the pitch of high sounds

	private AudioSource m_LowAccel; // Source for the low acceleration sounds
	private AudioSource m_LowDecel; // Source for the low deceleration sounds
	private AudioSource m_HighAccel; // Source for the high acceleration sounds

	[SerializeField]
	private PlayerControls m_CarController;

	bool allowPushSound = false;
	float fadeVal = 0f;
	float fadePushSound = 10;




	// Use this for initialization
	void Start ()
	{
		// Setting up the sound for the accelerating
		m_HighAccel = SetUpEngineAudioSource (highAccelClip);
		m_HighAccel.dopplerLevel = 0;
	

		m_HighAccel.Play();
		
		// If using four channel audio then setup the different audio sources for acceleration and deceleration
		if (engineSoundStyle == EngineAudioOptions.FourChannel)
		{
			m_LowAccel = SetUpEngineAudioSource (lowAccelClip);
				m_LowAccel.dopplerLevel = 0;
			m_LowDecel = SetUpEngineAudioSource (lowDecelClip);
				m_LowDecel.dopplerLevel = 0;
	
				m_LowAccel.Play();
				m_LowDecel.Play();
		}
	}

	// Update is called once per frame
	void Update ()
	{
			// Outside Playing all sources are muted rather than stopped, so they keep
			// looping silently. The simple style has only the high source.
			if(m_CarController.CurrentGameState == PlayerControls.GameState.Playing){
				ControlEngineAudio ();
			}else{
				if(engineSoundStyle == EngineAudioOptions.FourChannel){
					m_LowAccel.volume = 0f;
					m_LowDecel.volume = 0f;
				}
				m_HighAccel.volume = 0f;
			}

	}

	void FixedUpdate(){
		if(m_CarController.CurrentGameState == PlayerControls.GameState.Playing){
			FadeHighSoundVolume();
		}
	}

	// Engine audio pitch and volume control
	void ControlEngineAudio(){
		float highPitch = 0f;

			if(m_CarController.startAcceleration)
			{
				highPitch = ULerp(1.0f, 2.0f, m_CarController.Revs);
				m_HighAccel.pitch = highPitch;
			}else if(engineSoundStyle == EngineAudioOptions.FourChannel){
				// On release the push sound restarts at full volume, log10(10) = 1.
				fadePushSound = 10;
				m_LowDecel.volume = 0;
				allowPushSound = false;
			}

		// The low sources below exist only in the four channel style.
		if(engineSoundStyle == EngineAudioOptions.Simple){
			return;
		}

		// Read before decrement; clamped to 2.8..9, so volume decays from 1 toward about 0.45 over
		// roughly 83 frames, at a rate set by frame rate.
		m_LowDecel.volume = Mathf.Log10 (fadePushSound);
		fadePushSound -= 0.075f;
		fadePushSound = Mathf.Clamp(fadePushSound, 2.8f, 9);


		// lerp the pitch of the engine audio sources between their min and maximum, based upon the Revs of the car.
		float lowAccelPitch = ULerp(0.1f, 1.8f, m_CarController.Revs);
		// As the high sound rises the low one falls: at full acceleration with high at 1, low is
		// 0.2.
		float lerpVol = ULerp(0.2f, 1f, m_CarController.acceleration);
		if(!m_CarController.isRearUpActive){
			m_LowAccel.pitch = lowAccelPitch;
			m_LowDecel.pitch = highPitch;
			m_LowAccel.volume = lerpVol*(1.2f - m_HighAccel.volume);
		}else{
			// Rear-up raises low pitches and low-accel volume by 10 percent.
			m_LowAccel.pitch = lowAccelPitch*1.1f;
			m_LowDecel.pitch = highPitch*1.1f;
			m_LowAccel.volume = lerpVol*(1.2f - m_HighAccel.volume) * 1.1f;
		}

	}

	void FadeHighSoundVolume(){
		if(m_CarController.startAcceleration){
			// Log curve: 0.35 steps from 1 to 10 take about 26 fixed steps to reach volume 1; 0.55
			// steps down take about 17.
			if(fadeVal < 10){
				fadeVal += 0.35f;
				if(fadeVal >= 10){
					fadeVal = 10;
				}

			}else{
				fadeVal = 10;
			}
			m_HighAccel.volume = Mathf.Log10(fadeVal);
		}else{
			if(fadeVal > 1 ){
				fadeVal -= 0.55f;
				if(fadeVal <= 1){
					fadeVal = 1;
				}
				
			}else{
				fadeVal = 1;
			}
			m_HighAccel.volume = Mathf.Log10(fadeVal);
		}
		
	}
		
	// Sets up and adds new audio source to the gane object
	private AudioSource SetUpEngineAudioSource (AudioClip clip)
	{
		// create the new audio source component on the game object and set up its properties
		AudioSource source = gameObject.AddComponent<AudioSource> ();
		source.clip = clip;
		source.volume = 0;
		source.loop = true;
		
		// start the clip from a random point
		source.time = Random.Range (0f, clip.length);
		source.Play();
		source.dopplerLevel = 0;

		return source;
	}

	private static float ULerp (float from, float to, float value)
	{
		// Unclamped; ULerp(1, 2, 0.5) is 1.5, and values outside 0..1 extrapolate.
		return (1.0f - value) * from + value * to;
	}

}
