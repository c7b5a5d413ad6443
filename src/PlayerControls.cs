/*
 * Drives the player's bike each frame. Throttle and brake input from keys or on-screen buttons
 * moves a TargetSpeed, the actual speed eases toward it, and the player is translated along its
 * transform. In mobile mode, device tilt steers the bike within lane limits found by side
 * raycasts. The same Update pass sets the speedometer needle, engine revs and gear, and a camera
 * that drifts with speed changes, bobs and tilts with steering. FixedUpdate runs the rear-up
 * boost, the jump and the lens flare. CheckDeath calls Die, which sets the state to Dead; Respawn
 * sets it back to Playing. Start must run first, because it looks up scene objects and reads saved
 * PlayerPrefs settings.
 */
#region

using UnityEngine;

#endregion

/// <summary>
///     Applies velocity to rigid body.
/// </summary>
[RequireComponent(typeof(AudioSource))]
[System.Serializable]
public class PlayerControls : MonoBehaviour
{
    /// <summary>
    /// Found in Start under the object name GUI_CONTROLLER; supplies the drift icon, the rear-up
    /// fill sprite and the game-over menu.
    /// </summary>
    private GameUIController gameUIController;
    /// <summary>
    /// Update branches on this value. Pause sets timeScale to 0, Playing runs input, speed and
    /// camera work, and Dead clears the drift and rear-up effects. Both Playing and Stopped keep
    /// translating the player.
    /// </summary>
    public enum GameState
    {
        Stopped,
        Playing,
        Pause,
        Dead}

    ;
    public enum TrackTypeEnum
    {
        ThreeSlotTrack,
        FreeHorizontalMovement
    }

    /// <summary>
    /// Chooses the speed display factor in Update: speed * 1.3333 when true, speed * 0.828474
    /// otherwise.
    /// </summary>
    public bool isMetricSystem = true;
    // total distance travelled
    [HideInInspector]
    public float Distance;
    /// <summary>
    /// Actual forward speed. Start sets it to minSpeed, and Update eases it toward TargetSpeed each
    /// frame.
    /// </summary>
    [HideInInspector]
    public float speed;
    /// <summary>
    /// Displayed speed, which also sets thresholds elsewhere: drift needs at least 70, rear-up
    /// charging needs more than 60, and rear-up stays active only above 45.
    /// </summary>
    public float curSpeedMetric;
    /// <summary>
    /// Splits the range 0..tempMaxSpeed into equal quarter bands that GearChanging and
    /// CalculateGearFactor use as gears.
    /// </summary>
    private static int NoOfGears = 4;
    /// <summary>
    /// Start replaces this with the child TargetDirection of the object tagged Road; AlignToCenter
    /// places the player sideways relative to it.
    /// </summary>
    public Transform Target;
    public TrackTypeEnum TrackType;
    /// <summary>
    /// Mobile steering keeps PartialDist between -leftvalue and -rightvalue; CheckToSidesCollision
    /// overwrites both from the bounds of Border colliders.
    /// </summary>
    public float rightvalue;
    public float leftvalue;
    /// <summary>
    /// Upward speed applied by Jump while jump is true; Jump restores it from CacheJumpSpeed when
    /// the jump ends.
    /// </summary>
    public float JumpSpeed = 10f;
    /// <summary>
    /// Ground distance beyond which Jump stops rising.
    /// </summary>
    public float JumpHeight = 2f;
    public LayerMask GroundLayer;
    public GameObject CameraObject;
    private Vector3 startCamLocalPos;
    private Vector3 startCamLocalRot;
    /// <summary>
    /// Size and direction of the vertical camera bob; the sign flips at each turning point.
    /// </summary>
    private float trimbleCamY = 0.001f;
    /// <summary>
    /// Time.time at the last bob reversal; the bob Lerp measures its progress from here.
    /// </summary>
    private float startTrimbleCamTime;
    public LayerMask EnemyAndWallLayer;
    public bool jump;
    public float ResetLocalPositionSpeed = 3;
    private WorldManager worldmanager;
    /// <summary>
    /// Copy of JumpSpeed taken in Start, so Jump can restore it.
    /// </summary>
    private float CacheJumpSpeed;
    [HideInInspector]
    public bool dead;
    /// <summary>
    /// Extra reach, beyond the 1.2 ray offset, within which CheckDeath treats a forward hit as
    /// fatal.
    /// </summary>
    public float Deathdist = 0.5f;
    /// <summary>
    /// Camera rest local position from Start; the speed-gap push and pull on z is measured from its
    /// z.
    /// </summary>
    private Vector3 cameraLocalPosition;
    /// <summary>
    /// Last camera target (not the applied position); the next frame slerps from here.
    /// </summary>
    private Vector3 prevCameraPos;
    private Quaternion prevCameraRot;
    private float cameraRotDampSpeed;
    [SerializeField]
    private Collider collider;
    /// <summary>
    /// Helper object parented to the player; AlignToCenter uses it to project Target onto the
    /// player's local x line.
    /// </summary>
    private GameObject tempref;

    public float HorizontalMoveVal {
        get { return HorizontalMoveValue; }
        set { HorizontalMoveValue = value; }
    }

    /// <summary>
    /// Top speed as configured; the effective limit while running is tempMaxSpeed.
    /// </summary>
    public float MaxSpeed {
        get { return m_Topspeed; }
    }

    /// <summary>
    /// Engine rev value from CalculateRevs, derived from the gear and the position within that
    /// gear.
    /// </summary>
    public float Revs { get; private set; }

    public float CurSpin {
        get { return curSpin; }
        set { curSpin = value; }
    }


    /// <summary>
    /// Speed that the input logic pushes toward; Awake sets it to 5, braking clamps it at minSpeed
    /// and throttle clamps it at tempMaxSpeed.
    /// </summary>
    [HideInInspector]
    public float TargetSpeed;
    /// <summary>
    /// Sideways offset from the Target line that AlignToCenter applies to the player position.
    /// </summary>
    private float HorizontalMoveValue;
    private float nextChangeDistance;
    /// <summary>
    /// Accumulated tilt steering offset; it is clamped before being copied into
    /// HorizontalMoveValue.
    /// </summary>
    private float PartialDist;

    /// <summary>
    /// Start and Respawn set Playing, and Die sets Dead.
    /// </summary>
    public GameState CurrentGameState;
    private bool ishaking;
    private int CurrentCount;

    private bool change = true;


    [SerializeField]
    private AudioClip wheelScreech;
    [SerializeField]
    private Rigidbody bikeRigidBody;

    /// <summary>
    /// Ratio TargetSpeed / tempMaxSpeed after simplification; for example, TargetSpeed 14 with
    /// tempMaxSpeed 35 gives 0.4.
    /// </summary>
    public float acceleration;
    /// <summary>
    /// Base throttle step per frame, multiplied by 5, 4 or 3 depending on the speed band.
    /// </summary>
    public float powerRange = 0.04f;
    /// <summary>
    /// Base brake step per frame, multiplied by 6, 5 or 4, or by 50 while carWasTouched is true.
    /// </summary>
    public float brakeRange = 0.08f;
    [SerializeField]
    private float m_Topspeed = 35f;
    /// <summary>
    /// Floor for TargetSpeed, the starting speed and the speed at which the field of view is
    /// narrowest.
    /// </summary>
    public float minSpeed = 10f;
    [SerializeField]
    private float m_RevRangeBoundary = 1f;
    /// <summary>
    /// Effective top speed. RearUpController sets it each physics step to MaxSpeed, or to MaxSpeed
    /// * 1.2 while rear-up is active.
    /// </summary>
    private float tempMaxSpeed;

    /// <summary>
    /// Current gear index, kept between 0 and NoOfGears - 1 by GearChanging.
    /// </summary>
    private int cur_GearNum;
    /// <summary>
    /// Smoothed position of the speed within the current gear band, used by CalculateRevs.
    /// </summary>
    private float m_GearFactor;

    /// <summary>
    /// Steering mesh, yawed by curSpin * minSpeed / speed. For most bike names, Start also swaps
    /// its mirror material.
    /// </summary>
    public Transform steerWheelT;

    //bike
    [SerializeField]
    private Transform bikeT;
    private float prevPartialDist;
    private float curDeltaMovX;
    private float prevDeltaMovX;
    /// <summary>
    /// accelerBtnPressed acts like UpArrow and accelerBtnReleased acts like DownArrow; throttle
    /// raises TargetSpeed only while accelerBtnReleased is false.
    /// </summary>
    public bool startAcceleration;
    public bool accelerBtnPressed;
    public bool accelerBtnReleased;
    /// <summary>
    /// Steering value, clamped to plus or minus maxWheelSpin; it drives bike yaw and roll, camera
    /// offset and tilt, and the flare position.
    /// </summary>
    private float curSpin;
    private float prevSpin;
    private float prevInputAccel;
    private float maxSpinAngle;
    private bool allowDumpRot;
    private bool useRotDumpToLeft;
    private bool useRotDumpToRight;
    private float rotDumpTarget;
    private bool rightWheelDir;
    private bool leftWheelDir;
    /// <summary>
    /// Velocity state for SmoothDamp, which must persist between frames for the damping to work.
    /// </summary>
    private float dampSpeed;
    public Transform speedArrow_T;
    [SerializeField]
    private Animator rightHandAnimator;
    [SerializeField]
    private Animator leftHandAnimator;


    public float wheelRotSpeedMobile = 400;
    public float wheelRotSpeed = 1500;

    public float maxWheelSpin = 8;
    private float dirAccRato = 1;
    private float handlingRatio = 1;

    public bool useMobileInputs;

    [SerializeField]
    private GameObject dustParticles;

    /// <summary>
    /// carWasTouched makes Update brake hard. leftCarTouch and rightCarTouch limit tilt steering to
    /// a single sign of tilt.
    /// </summary>
    public bool carWasTouched;
    public bool rightCarTouch;
    public bool leftCarTouch;
    public bool frontCarTouch;
    public CheckDeathReservCollider checkDeathReservCollider;

    [SerializeField]
    private AudioClip quickWindBlowSound;

    [SerializeField]
    private AudioSource audioSource;

    //breaking
    private float brakingTime;


    [SerializeField]
    private GameObject brakesDriftSound;
    /// <summary>
    /// Set after 0.8 s of braking at a displayed speed of at least 70; while set, tilt steering is
    /// ignored.
    /// </summary>
    private bool isDrifted;

    //Mirrors

    [SerializeField]
    private Material defaultMirrorsMaterial;

    /// <summary>
    /// Disabled at graphics setting 0.
    /// </summary>
    [SerializeField]
    private GameObject rearMirrorsCamGO;


    /// <summary>
    /// Pitched toward -25 degrees on x during rear-up, and eased back to zero afterward.
    /// </summary>
    [SerializeField]
    private Transform bikeAndCam_T;


    //swing arm rear up
    public bool isRearUpActive;
    /// <summary>
    /// Its fillAmount mirrors rearUpCharge each physics step.
    /// </summary>
    private UISprite rearUpScaleSprite;
    [SerializeField]
    private AudioClip rearUpSound;
    [SerializeField]
    private AudioClip rearDownSound;
    /// <summary>
    /// One-shot latches, so the rear-up and rear-down sounds each play once per transition.
    /// </summary>
    private bool allowRearUpSound;
    private bool allowRearDownSound;
    /// <summary>
    /// Rear-up meter, kept in 0..1.
    /// </summary>
    public float rearUpCharge;
    [SerializeField]
    private GameObject rearUpLoopAudioSource;


    //FRONT LIGHT
    [SerializeField]
    private Projector frontLight;
    [SerializeField]
    private Light speedoLight;


    [SerializeField]
    private Material glassMat;
    [SerializeField]
    private Material glassLightedMat;
    [SerializeField]
    private Renderer bikeWheelRenderer;


    [SerializeField]
    private AudioSource signalBeepSound;

    //DARK TONNEL LIGHTS
    public bool isBikeInTonnel;


    //COLOR MODIFING
    [SerializeField]
    private Renderer bikeBodyRenderer;

    //Pursuit systems
    private bool pursuitActive;
    public float pursuitStartTime;

    public bool PursuitActive {
        get { return pursuitActive; }
        set { pursuitActive = value; }
    }

    //LENS FLARE
    [SerializeField]
    private Transform lensFlareT;
    [SerializeField]
    private LensFlare lensFlare;
    /// <summary>
    /// Random x offset in the range -1.4..1.4 chosen in Start, so the flare is not centred.
    /// </summary>
    private float lensFlareCenterDelayX;
    private bool allowSunFlare;

    /// <summary>
    /// Bike name from PlayerPrefs, which selects the speedometer needle mapping in Update.
    /// </summary>
    private string curMotorbikeName;

    /// <summary>
    /// Turns on the front projector at aspect ratio 2, brightens the wheel glass emission and hides
    /// the lens flare.
    /// </summary>
    public void SetOnTonnelLights()
    {
        isBikeInTonnel = true;
        frontLight.enabled = true;
        frontLight.aspectRatio = 2f;

        // The speedo light comes on only at saved graphics setting 2, and only when it is
        // assigned.
        if (PlayerPrefs.HasKey("GraphicsSettings") && PlayerPrefs.GetInt("GraphicsSettings") == 2 && speedoLight != null)
        {
            speedoLight.enabled = true;
        }

        if (bikeWheelRenderer)
        {

            // Renderer.materials returns instanced copies, whose names carry the " (Instance)"
            // suffix that this match depends on.
            foreach (Material mat in bikeWheelRenderer.materials)
            {
                if (mat.name == "Glass (Instance)")
                {
                    mat.SetColor("_EmissionColor", new Color(0.3970588f, 0.3641551f, 0.2277249f));
                }

            }
        }

        lensFlare.enabled = false;
    }

    /// <summary>
    /// Undoes SetOnTonnelLights; the speedo light is turned off whatever the graphics setting is.
    /// </summary>
    public void SetOffTonnelLights()
    {
        isBikeInTonnel = false;
        frontLight.enabled = false;

        if (speedoLight != null)
        {
            speedoLight.enabled = false;
        }

        if (bikeWheelRenderer)
        {

            foreach (Material mat in bikeWheelRenderer.materials)
            {
                if (mat.name == "Glass (Instance)")
                {
                    mat.SetColor("_EmissionColor", new Color(0.3823529f, 0.3823529f, 0.3823529f));
                }

            }
        }

        lensFlare.enabled = true;
    }


    /// <summary>
    /// Flashes the front projector wider (aspect 2.5) and plays the beep.
    /// </summary>
    public void PressToSignal()
    {
        frontLight.enabled = true;
        frontLight.aspectRatio = 2.5f;

        signalBeepSound.enabled = true;
        signalBeepSound.Play();
    }

    /// <summary>
    /// Inside a tunnel, the light stays on and returns to aspect 2; outside, it is switched off.
    /// </summary>
    public void ReleaseSignal()
    {
        if (!isBikeInTonnel)
        {
            frontLight.enabled = false;
        }

        else
        {
            frontLight.aspectRatio = 2f;
        }

        signalBeepSound.enabled = true;
        signalBeepSound.Stop();
    }

    private Vector3 cameraDampSpeed = Vector3.zero;

    private float halfScreen = Screen.width / 2f;
    /// <summary>
    /// Length of the side raycasts in CheckToSidesCollision.
    /// </summary>
    private float checkDist = 50;

    private float speedFieldOfView;

    [HideInInspector]
    public int turnKey;

    public bool allowToDisableEnemyColliders;

    /// <summary>
    /// Runs before Start: it zeroes Distance and gives TargetSpeed its starting value of 5.
    /// </summary>
    private void Awake()
    {
        Distance = 0;
        TargetSpeed = 5;
    }


    /// <summary>
    /// Looks up scene objects and applies saved settings. A missing GUI_CONTROLLER, Road or
    /// GameManager object makes the chained GetComponent or transform call throw.
    /// </summary>
    private void Start()
    {
        gameUIController = GameObject.Find("GUI_CONTROLLER").GetComponent<GameUIController>();

        if (PlayerPrefs.HasKey("HandlingRatio"))
        {
            handlingRatio = PlayerPrefs.GetFloat("HandlingRatio");
        }

        cameraLocalPosition = CameraObject.transform.localPosition;
        prevCameraPos = CameraObject.transform.localPosition;
        prevCameraRot = CameraObject.transform.rotation;
        // Physics.gravity is global, so this changes gravity for every rigid body in the scene.
        Physics.gravity = new Vector3(0, -20, 0);
        CurrentGameState = GameState.Playing;
        tempref = new GameObject();
        Instantiate(tempref, transform.position, transform.rotation);
        // Parenting lets AlignToCenter read tempref's localPosition in the player's space.
        tempref.transform.parent = transform;
        CacheJumpSpeed = JumpSpeed;
        // Replaces the serialized reference with this object's own collider.
        collider = this.GetComponent<Collider>();

        Target = GameObject.FindGameObjectWithTag("Road").transform.FindChild("TargetDirection").transform;

        worldmanager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<WorldManager>();

        // PlayerPrefs.GetFloat returns 0 for a missing key, so with no saved volume the source is
        // silent.
        GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SoundVolSettings");
        speed = minSpeed;

        startCamLocalPos = CameraObject.transform.localPosition;
        startCamLocalRot = CameraObject.transform.localEulerAngles;

        rearUpScaleSprite = gameUIController.rearUpBtn_Sprite;

        if (UnityEngine.PlayerPrefs.HasKey("GraphicsSettings"))
        {
            if (UnityEngine.PlayerPrefs.GetInt("GraphicsSettings") == 0)
            {

                if (rearMirrorsCamGO != null)
                {
                    rearMirrorsCamGO.SetActive(false);
                }

                // For the bike named in the else branch, the mirror material sits on the body
                // renderer; for every other name, it sits on the steering renderer.
                if (PlayerPrefs.GetString("MotorbikeName") != "YamahaYZF750R")
                {
                    Material[] newMats = steerWheelT.GetComponent<Renderer>().materials;



                    foreach (Material mat in newMats)
                    {
                        if (mat.name == "Mirrors (Instance)")
                        {
                            // The materials array is a copy, so the destroyed instance is replaced
                            // in the array and the array is assigned back to take effect.
                            int idx = System.Array.IndexOf(newMats, mat);

                            Destroy(mat);
                            newMats[idx] = defaultMirrorsMaterial;

                            steerWheelT.GetComponent<Renderer>().materials = newMats;

                        }


                    }
                }

                else
                {
                    Material[] newMats = bikeBodyRenderer.materials;


                    foreach (Material mat in newMats)
                    {
                        if (mat.name == "Mirrors (Instance)")
                        {
                            int idx = System.Array.IndexOf(newMats, mat);

                            Destroy(mat);
                            newMats[idx] = defaultMirrorsMaterial;

                            bikeBodyRenderer.materials = newMats;

                        }


                    }
                }

            }


            // This test sits inside the HasKey block, so with no saved graphics setting
            // allowSunFlare stays false and the flare object is left as it is in the scene.
            if (UnityEngine.PlayerPrefs.GetInt("ShowSunLensFlare") == 1)
            {
                lensFlareT.gameObject.SetActive(true);
                allowSunFlare = true;
                lensFlareCenterDelayX = UnityEngine.Random.Range(-1.4f, 1.4f);
            }

            else
            {
                lensFlareT.gameObject.SetActive(false);
                allowSunFlare = false;
            }
        }

        if (UnityEngine.PlayerPrefs.HasKey("MotorbikeName"))
        {
            curMotorbikeName = UnityEngine.PlayerPrefs.GetString("MotorbikeName");
        }

        else
        {
            // Default name when none is saved; it is also the name that keeps its mirror on the
            // body renderer.
            curMotorbikeName = "YamahaYZF750R";
        }

        // Starts at MaxSpeed; RearUpController sets it again each physics step.
        tempMaxSpeed = MaxSpeed;
		// The lights stay off until a tunnel or a signal turns them on.
		frontLight.enabled = false; 

		if (speedoLight != null) {
			speedoLight.enabled = false; 
		}
    }

    private void Update()
    {
        // Pause freezes time and clears the drift and rear-up effects. Every other state restores
        // timeScale to 1 each frame.
        if (CurrentGameState == GameState.Pause)
        {
            Time.timeScale = 0;
            isDrifted = false;
            brakesDriftSound.SetActive(false);
            gameUIController.brakesDriftDangeurIcon.SetActive(false);
            isRearUpActive = false;
            rearUpLoopAudioSource.SetActive(false);

        }

        else
        {
            Time.timeScale = 1;
        }

        if (CurrentGameState == GameState.Playing)
        {
            // Integrates the actual speed, so Distance is in world units.
            Distance = Distance + speed * UnityEngine.Time.deltaTime;

            // Contact with a car skips all input and uses the hard-brake branch further down.
            if (!carWasTouched)
            {

                if (UnityEngine.Input.GetKey(KeyCode.UpArrow) || accelerBtnPressed)
                {
                    isDrifted = false;
                    brakesDriftSound.SetActive(false);
                    gameUIController.brakesDriftDangeurIcon.SetActive(false);
                    brakingTime = 0;

                    // Throttle steps are per frame, not scaled by deltaTime. With powerRange 0.04
                    // and tempMaxSpeed 35, TargetSpeed gains 0.2 below 14, 0.16 from 14 to 22.75,
                    // and 0.12 above that, capped at 35.
                    if (!accelerBtnReleased)
                    {
                        startAcceleration = true;
                        rightHandAnimator.SetBool("StartAcceleration", true);


                        //if speed != maximum
                        if (TargetSpeed < tempMaxSpeed * 0.4f)
                        {
                            TargetSpeed += powerRange * 5;
                        }

                        else if (TargetSpeed >= tempMaxSpeed * 0.4f && TargetSpeed < tempMaxSpeed * 0.65f)
                        {
                            TargetSpeed += powerRange * 4;
                        }

                        else
                        {
                            TargetSpeed += powerRange * 3;
                        }

                        //if (speed >= maximum) then Keep At Maximum!!
                        if (TargetSpeed > tempMaxSpeed)
                        {
                            TargetSpeed = tempMaxSpeed;
                        }
                    }

                }

                else if (UnityEngine.Input.GetKey(KeyCode.DownArrow) || accelerBtnReleased)
                {
                    // Braking cancels rear-up and counts brakingTime toward a drift.
                    startAcceleration = false;
                    rightHandAnimator.SetBool("StartAcceleration", false);

                    brakingTime += Time.deltaTime;

                    if (isRearUpActive)
                    {
                        isRearUpActive = false;
                    }

                    // With brakeRange 0.08 and tempMaxSpeed 35, TargetSpeed loses 0.48 per frame
                    // above 24.5 and 0.4 between 19.25 and 22.75; all other values, including
                    // 22.75 to 24.5, lose 0.32.
                    if (TargetSpeed > tempMaxSpeed * 0.7f)
                    {
                        TargetSpeed -= brakeRange * 6;
                    }

                    else if (TargetSpeed > tempMaxSpeed * 0.55f && TargetSpeed < tempMaxSpeed * 0.65f)
                    {
                        TargetSpeed -= brakeRange * 5;
                    }

                    else
                    {
                        TargetSpeed -= brakeRange * 4;
                    }
                    //if speed == minimum then minimum speed
                    if (TargetSpeed < minSpeed)
                    {
                        TargetSpeed = minSpeed;
                    }


                    // A drift starts only after 0.8 s of continuous braking at a displayed speed
                    // of 70 or more; below 70 the timer resets.
                    if (curSpeedMetric >= 70)
                    {
                        if (brakingTime >= 0.8f)
                        {
                            if (!accelerBtnPressed)
                            {
                                isDrifted = true;
                                brakesDriftSound.SetActive(true);
                                gameUIController.brakesDriftDangeurIcon.SetActive(true);
                            }

                            else
                            {
                                isDrifted = false;
                                brakesDriftSound.SetActive(false);
                                gameUIController.brakesDriftDangeurIcon.SetActive(false);
                                brakingTime = 0;
                            }
                        }
                    }

                    else
                    {
                        isDrifted = false;
                        brakingTime = 0;
                    }


                    if (accelerBtnPressed)
                    {
                        isDrifted = false;
                        brakesDriftSound.SetActive(false);
                        gameUIController.brakesDriftDangeurIcon.SetActive(false);
                        brakingTime = 0;
                    }

                }

                //GAS AND BRAKING RELEASE
                else if (!UnityEngine.Input.GetKey(KeyCode.DownArrow) || !accelerBtnReleased || !UnityEngine.Input.GetKey(KeyCode.UpArrow) || !accelerBtnPressed)
                {
                    // Coasting bleeds 0.035 per frame off TargetSpeed until it reaches minSpeed.
                    startAcceleration = false;
                    rightHandAnimator.SetBool("StartAcceleration", false);

                    if (TargetSpeed > minSpeed)
                    {
                        TargetSpeed -= 0.035f;
                    }

                    else
                    {
                        TargetSpeed = minSpeed;
                    }

                    if (!UnityEngine.Input.GetKey(KeyCode.DownArrow) || !accelerBtnReleased)
                    {
                        brakingTime = 0;
                        isDrifted = false;
                    }

                }

                // Zero braking time means no braking this frame, so the drift sound and icon are
                // hidden.
                if (brakingTime == 0)
                {
                    brakesDriftSound.SetActive(false);
                    gameUIController.brakesDriftDangeurIcon.SetActive(false);
                }

            }

            else
            {
                startAcceleration = false;
                rightHandAnimator.SetBool("StartAcceleration", false);

                // With brakeRange 0.08, contact removes 4 from TargetSpeed per frame, quickly
                // reaching minSpeed.
                TargetSpeed -= brakeRange * 50;

                if (TargetSpeed < minSpeed)
                {
                    TargetSpeed = minSpeed;
                }
            }


            acceleration = (tempMaxSpeed - (tempMaxSpeed - TargetSpeed)) / tempMaxSpeed;

            // Closes 5 * deltaTime of the gap each frame. At 60 fps, speed 10 with target 20
            // becomes about 10.83.
            speed = Mathf.Lerp(speed, TargetSpeed, 5 * UnityEngine.Time.deltaTime);

            //Speedometer Show Metric System
            if (isMetricSystem)
            {
                curSpeedMetric = speed * 1.3333f;

            }

            //Speedometer Show English Metric System
            else
            {
                curSpeedMetric = speed * 0.828474f;
            }

            // Needle angle is an offset plus the displayed speed times a scale for each bike name.
            // For the default name, 100 gives -124 + 125 = 1. Unknown names leave the needle as it
            // was.
            if (curMotorbikeName == "Vespa")
            {
                speedArrow_T.localRotation = Quaternion.Euler(new Vector3(speedArrow_T.localEulerAngles.x, speedArrow_T.localEulerAngles.y, -50f + curSpeedMetric * 3.0556f));
            }

            else if (curMotorbikeName == "YamahaYZF750R")
            {
                speedArrow_T.localEulerAngles = new Vector3(speedArrow_T.localEulerAngles.x, speedArrow_T.localEulerAngles.y, -124f + curSpeedMetric * 1.25f);
            }

            else if (curMotorbikeName == "HarleyDavidsonNR")
            {
                speedArrow_T.localEulerAngles = new Vector3(speedArrow_T.localEulerAngles.x, speedArrow_T.localEulerAngles.y, -114f + curSpeedMetric * 0.94f);
            }

            else if (curMotorbikeName == "BMW1100R")
            {
                speedArrow_T.localEulerAngles = new Vector3(speedArrow_T.localEulerAngles.x, speedArrow_T.localEulerAngles.y, -55f + curSpeedMetric * 0.96f);
            }

            // Revs are computed before GearChanging, so they use the gear from the previous frame.
            CalculateRevs();

            GearChanging();
            CheckDeath();

            float camTargetX = 0;
            float camTargetY = 0;
            float camTargetZ = 0;

            // A positive speed gap per second (still speeding up) pulls the camera back by the gap
            // * 0.1. A negative value (slowing down) pushes it forward by the smaller factor 0.02,
            // but eases twice as fast.
            float speedGapPerSecond = (TargetSpeed - speed) / UnityEngine.Time.deltaTime;

            if (speedGapPerSecond >= 0)
            {
                // For example, a gap of 10 in a 0.0167 s frame is 600 per second, giving a target
                // 60 behind; the Lerp factor of about 0.0067 moves z only about 0.4 back.
                camTargetZ = Mathf.Lerp(cameraLocalPosition.z, cameraLocalPosition.z - speedGapPerSecond * 0.1f, UnityEngine.Time.deltaTime * 0.4f);
            }


            else
            {
                camTargetZ = Mathf.Lerp(cameraLocalPosition.z, cameraLocalPosition.z - speedGapPerSecond * 0.02f, UnityEngine.Time.deltaTime * 0.8f);
            }

            const float minCameraX = -14f;
            const float maxCameraX = 14f;

            // With maxWheelSpin 8, the sideways camera offset is at most plus or minus 0.4.
            camTargetX = curSpin * 0.05f;

            camTargetY = CameraObject.transform.localPosition.y;


            // The bob moves y up at Lerp rate 20 until it reaches 2.291, then down at rate 15
            // until it reaches 2.289, flipping the sign and restarting the timer at each end. It
            // pauses during jumps and rear-up.
            if (!jump && !isRearUpActive)
            {
                if (trimbleCamY > 0)
                {
                    if (camTargetY < 2.291f)
                    {
                        camTargetY = Mathf.Lerp(startCamLocalPos.y, startCamLocalPos.y + trimbleCamY, 20 * (Time.time - startTrimbleCamTime));
                    }

                    else if (camTargetY >= 2.291f)
                    {

                        trimbleCamY = -trimbleCamY;
                        startTrimbleCamTime = Time.time;
                    }
                }

                else
                {

                    if (camTargetY > 2.289f)
                    {
                        camTargetY = Mathf.Lerp(startCamLocalPos.y, startCamLocalPos.y + trimbleCamY, 15 * (Time.time - startTrimbleCamTime));
                    }

                    else if (camTargetY <= 2.289f)
                    {
                        trimbleCamY = -trimbleCamY;
                        startTrimbleCamTime = Time.time;
                    }

                }

            }

            Vector3 hitTarget = new Vector3(camTargetX, camTargetY, camTargetZ);

            // Each frame the camera goes halfway from the previous target to the new one.
            Vector3 cameraPos = Vector3.Slerp(prevCameraPos, hitTarget, 0.5f);

            // If the gap division yields infinity or NaN, for example on a zero deltaTime, the
            // frame returns here and also skips steering, field of view and translation.
            if (float.IsNaN(cameraPos.x) == false && float.IsNaN(cameraPos.y) == false && float.IsNaN(cameraPos.z) == false)
            {
                CameraObject.transform.localPosition = Vector3.Slerp(prevCameraPos, hitTarget, 0.5f);

                // Outside the world x range of plus or minus 14, the camera is pulled 15 percent
                // of the way back to the limit each frame.
                if (CameraObject.transform.position.x < minCameraX)
                {
                    CameraObject.transform.position = Vector3.Lerp(CameraObject.transform.position, new Vector3(minCameraX, CameraObject.transform.position.y, CameraObject.transform.position.z), 0.15f);
                }

                if (CameraObject.transform.position.x > maxCameraX)
                {
                    CameraObject.transform.position = Vector3.Lerp(CameraObject.transform.position, new Vector3(maxCameraX, CameraObject.transform.position.y, CameraObject.transform.position.z), 0.15f);
                }
            }

            else
            {
                return;
            }

            prevCameraPos = hitTarget;

            Vector3 cameraRot1 = CameraObject.transform.localRotation.eulerAngles;

            // Keeps pitch and sets yaw to -curSpin * 0.06 and roll to curSpin * 0.3.
            cameraRot1 = new Vector3(cameraRot1.x, -curSpin * 0.06f, curSpin * 0.3f);
            CameraObject.transform.localRotation = Quaternion.Euler(cameraRot1);


            // Rear-up pitches the bike group toward -25 degrees, tips the camera toward 12 degrees
            // and lifts it toward y 2.6.
            if (isRearUpActive)
            {
                Quaternion bikeAndCamTargetRot = Quaternion.SlerpUnclamped(bikeAndCam_T.localRotation, Quaternion.Euler(new Vector3(-25, 0, 0)), Time.deltaTime * 3f);
                bikeAndCam_T.localRotation = bikeAndCamTargetRot;

                Quaternion camTargetRot = Quaternion.SlerpUnclamped(CameraObject.transform.localRotation, Quaternion.Euler(new Vector3(12, CameraObject.transform.localEulerAngles.y, CameraObject.transform.localEulerAngles.z)), Time.deltaTime * 2f);
                CameraObject.transform.localRotation = camTargetRot;

                float tempRearUpCamPos = Mathf.Lerp(CameraObject.transform.localPosition.y, 2.6f, Time.deltaTime * 3.5f);
                if (!float.IsNaN(tempRearUpCamPos))
                {
                    CameraObject.transform.localPosition = new Vector3(CameraObject.transform.localPosition.x, tempRearUpCamPos, CameraObject.transform.localPosition.z);
                }
            }

            else
            {
                // localEulerAngles reports 0..360, so the -25 degree pitch reads as 335 and takes
                // the easing branch; an exact zero snaps.
                if (bikeAndCam_T.localEulerAngles.x > 0)
                {
                    Quaternion bikeAndCamTargetRot = Quaternion.SlerpUnclamped(bikeAndCam_T.localRotation, Quaternion.Euler(Vector3.zero), Time.deltaTime * 6f);
                    bikeAndCam_T.localRotation = bikeAndCamTargetRot;
                }

                else
                {
                    bikeAndCam_T.localRotation = Quaternion.Euler(Vector3.zero);
                }

                // Camera pitch above 9.307922 eases down to it; at or below that value it snaps to
                // it.
                if (CameraObject.transform.localEulerAngles.x > 9.307922f)
                {
                    Quaternion camTargetRot = Quaternion.SlerpUnclamped(CameraObject.transform.localRotation, Quaternion.Euler(new Vector3(9.307922f, CameraObject.transform.localEulerAngles.y, CameraObject.transform.localEulerAngles.z)), Time.deltaTime * 2f);
                    CameraObject.transform.localRotation = camTargetRot;
                }

                else
                {
                    CameraObject.transform.localEulerAngles = new Vector3(9.307922f, CameraObject.transform.localEulerAngles.y, CameraObject.transform.localEulerAngles.z);
                }
            }

            if (change && useMobileInputs == true)
            {
                if (!leftCarTouch && !rightCarTouch && !isDrifted)
                {
                    // Scales tilt sensitivity from 0.65 at minSpeed to 1.4 at tempMaxSpeed. With
                    // min 10 and top 35, speed 22.5 gives 0.65 + 12.5 * 0.75 / 25 = 1.025.
                    float balanceInputRatio = 0.65f + (speed - minSpeed) * 0.75f / (tempMaxSpeed - minSpeed);

                    Vector3 adjustedInput = Input.acceleration * balanceInputRatio;

                    // NGUIMath.Lerp with factor 0.02 weights the scaled tilt 0.98 and the raw tilt
                    // 0.02, both added to the running PartialDist.
                    float deltaMovX = NGUIMath.Lerp(PartialDist + adjustedInput.x, PartialDist + Input.acceleration.x, 0.02f);

                    PartialDist = deltaMovX;

                    if (PartialDist < -leftvalue)
                    {
                        PartialDist = -leftvalue;
                    }

                    if (PartialDist > -rightvalue)
                    {
                        PartialDist = -rightvalue;
                    }

                    HorizontalMoveValue = PartialDist;
                }


                // Touching a car on the left applies only positive x tilt; at 878 right contact
                // applies only negative x tilt.
                if (leftCarTouch && !isDrifted)
                {
                    if (Input.acceleration.x > 0)
                    {
                        float balanceInputRatio = 0.65f + (speed - minSpeed) * 0.75f / (tempMaxSpeed - minSpeed);

                        Vector3 adjustedInput = Input.acceleration * balanceInputRatio;

                        float deltaMovX = NGUIMath.Lerp(PartialDist + adjustedInput.x, PartialDist + Input.acceleration.x, 0.02f);

                        PartialDist = deltaMovX;

                        if (PartialDist < -leftvalue)
                        {
                            PartialDist = -leftvalue;
                        }

                        if (PartialDist > -rightvalue)
                        {
                            PartialDist = -rightvalue;
                        }

                        HorizontalMoveValue = PartialDist;
                    }
                }



                if (rightCarTouch && !isDrifted)
                {
                    if (Input.acceleration.x < 0)
                    {
                        float balanceInputRatio = 0.65f + (speed - minSpeed) * 0.75f / (tempMaxSpeed - minSpeed);

                        Vector3 adjustedInput = Input.acceleration * balanceInputRatio;

                        float deltaMovX = NGUIMath.Lerp(PartialDist + adjustedInput.x, PartialDist + Input.acceleration.x, 0.02f);

                        PartialDist = deltaMovX;

                        if (PartialDist < -leftvalue)
                        {
                            PartialDist = -leftvalue;
                        }

                        if (PartialDist > -rightvalue)
                        {
                            PartialDist = -rightvalue;
                        }

                        HorizontalMoveValue = PartialDist;
                    }

                }

                // AlignToCenter applies this frame's offset; CheckToSidesCollision refreshes the
                // limits for the next frame.
                AlignToCenter();
                CheckToSidesCollision();


                //Wheel Rotation

                curSpin = Input.acceleration.x;

                // Smooths the raw tilt lightly, then SmoothDamp eases toward tilt * 25 over 0.15
                // s; a tilt of 0.2 aims for 5 before the clamp.
                curSpin = NGUIMath.Lerp(prevInputAccel, curSpin, UnityEngine.Time.deltaTime);


                //DEFAULT SPIN 
                curSpin = Mathf.SmoothDamp(prevSpin, curSpin * 25f, ref dampSpeed, 0.15f);



                if (curSpin > maxWheelSpin)
                {
                    curSpin = maxWheelSpin;
                }

                if (curSpin < -maxWheelSpin)
                {
                    curSpin = -maxWheelSpin;
                }


                // Roll uses the previous frame's spin * 0.7, so it lags yaw by one frame.
                Vector3 bikeRot = new Vector3(bikeT.localRotation.eulerAngles.x, curSpin * 0.3f - 180f, prevSpin * 0.7f);

                // Steering shrinks as speed rises; at speed 20 with minSpeed 10, the wheel turns
                // half of curSpin.
                Vector3 steerWheelRot = new Vector3(steerWheelT.localRotation.eulerAngles.x, curSpin * minSpeed / speed, steerWheelT.localRotation.eulerAngles.z);

                steerWheelT.localRotation = Quaternion.Euler(steerWheelRot);
                bikeT.localRotation = Quaternion.Euler(bikeRot);

                prevInputAccel = Input.acceleration.x;

                prevSpin = curSpin;

            }

            // Field of view widens linearly from 57 at minSpeed to 77 at MaxSpeed. Speed 22.5 with
            // 10 and 35 gives 67. Rear-up speeds above MaxSpeed stay at 77.
            if (speed <= minSpeed)
            {
                Camera.main.fieldOfView = 57;

            }

            else if (speed > minSpeed && speed <= MaxSpeed)
            {

                speedFieldOfView = 57 + 20f / (MaxSpeed - minSpeed) * (speed - minSpeed);
                Camera.main.fieldOfView = speedFieldOfView;
            }

            else if (speed > MaxSpeed)
            {
                Camera.main.fieldOfView = 77;
            }

        }

        else if (CurrentGameState == GameState.Dead)
        {
            isDrifted = false;
            brakesDriftSound.SetActive(false);
            NGUITools.SetActive(gameUIController.brakesDriftDangeurIcon, false);
            isRearUpActive = false;
            rearUpLoopAudioSource.SetActive(false);

        }


        // Runs in every state, so the effects are cleared as soon as dead is set.
        if (dead)
        {
            isDrifted = false;
            brakesDriftSound.SetActive(false);
            NGUITools.SetActive(gameUIController.brakesDriftDangeurIcon, false);
            isRearUpActive = false;
            rearUpLoopAudioSource.SetActive(false);
        }


        // Movement continues in Stopped as well, at the current speed.
        if (CurrentGameState == GameState.Playing || CurrentGameState == GameState.Stopped)
        {
            transform.Translate(-transform.forward * speed * UnityEngine.Time.deltaTime);
        }

    }


    /// <summary>
    /// Restores a playable state and, if the object named Player has PlayerPoweUpsUGUI, grants the
    /// Invincible state.
    /// </summary>
    public void Respawn()
    {
        Distance = 0;
        dead = false;

        CurrentGameState = GameState.Playing;
        bikeRigidBody.isKinematic = false;

        if (GameObject.Find("Player").GetComponent<PlayerPoweUpsUGUI>())
        {
            PlayerPoweUpsUGUI playerPoweUpsUGUI = GameObject.Find("Player").GetComponent<PlayerPoweUpsUGUI>();
            playerPoweUpsUGUI.ActivateState(PlayerPoweUpsUGUI.State.Invincible);
        }
    }

    private void ReduceSpeed()
    {

    }



    /// <summary>
    /// Moves tempref onto Target, then zeroes its local y and z, so it keeps only Target's position
    /// along the player's right axis. Adding the offset and assigning the result shifts the player
    /// sideways only.
    /// </summary>
    private void AlignToCenter()

    {
        tempref.transform.position = Target.position;
        tempref.transform.localPosition = new Vector3(tempref.transform.localPosition.x, 0, 0);

        Vector3 tempPos = tempref.transform.position;
        tempPos += transform.right * HorizontalMoveValue;


        Vector3 pos = tempPos;

        transform.position = pos;
    }


    public void Rotate(Vector3 pos, ref bool canrot, int rotType = 0, Transform target = null, Transform target1 = null)
    {
    }

    /// <summary>
    /// Rear-up and jump run only while Playing; gravity is switched off while a jump is rising. The
    /// flare updates in every state.
    /// </summary>
    private void FixedUpdate()
    {
        if (CurrentGameState == GameState.Playing)
        {
            RearUpController();

            if (dead == false)
            {

                if (jump == true)
                {
                    Jump();
                    bikeRigidBody.useGravity = false;
                }

                else
                {
                    bikeRigidBody.useGravity = true;
                }
            }

        }

        SunFlareMoving();
    }


    /// <summary>
    /// Inside FixedUpdate, Time.deltaTime returns the fixed step. If the downward ray finds no
    /// ground within 100, the body does not move and jump stays true. The step that ends the jump
    /// still moves the body.
    /// </summary>
    private void Jump()

    {
        RaycastHit hit;
        if (Physics.Raycast(transform.position, Vector3.down, out hit, 100, GroundLayer))
        {
            if (hit.distance > JumpHeight)
            {
                jump = false;
                JumpSpeed = CacheJumpSpeed;
            }

            bikeRigidBody.MovePosition(bikeRigidBody.position + transform.up * JumpSpeed * UnityEngine.Time.deltaTime);
        }
    }

    public void PlayWingsPowerUpsSound()
    {
    }


    public void PlayCrownPowerUpsSound()
    {
    }


    /// <summary>
    /// The stored count starts from 0 when the key is absent, and persists across sessions.
    /// </summary>
    public void AddCloseOvertacke()
    {
        int tempCloseOvertakesCount = PlayerPrefs.GetInt("CloseOvertakes");
        tempCloseOvertakesCount++;
        PlayerPrefs.SetInt("CloseOvertakes", tempCloseOvertakesCount);

        audioSource.PlayOneShot(quickWindBlowSound);
    }


    /// <summary>
    /// The ray starts 1.2 behind the position and casts forward 10. A hit under 1.2 + Deathdist
    /// (1.7 by default) means an obstacle within 0.5 ahead. Border hits are ignored.
    /// </summary>
    void CheckDeath()
    {
        RaycastHit hit;

        float deathdistdiv = 1.2f;


        Vector3 pos = new Vector3(0, 0, 0);

        if (!dead && Physics.Raycast(transform.localPosition + pos - transform.forward * deathdistdiv, transform.forward, out hit, 10, EnemyAndWallLayer) && hit.transform.tag != "Border" && hit.distance < deathdistdiv + Deathdist)
        {
            ObstaclesTypeCol_GameOver obstType = hit.transform.GetComponent<ObstaclesTypeCol_GameOver>();

            if (obstType != null)
            {
                hit.transform.GetComponent<ObstaclesTypeCol_GameOver>().SetGameOverType();
            }

            Die();


        }
    }


    /// <summary>
    /// Called by CheckDeath and by public callers; the state switch stops input, speed and
    /// translation in Update.
    /// </summary>
    public void Die()
    {
        dustParticles.SetActive(false);
        dead = true;


        CurrentGameState = GameState.Dead;

        lensFlare.enabled = false;

        gameUIController.SetActiveGameOverMenu();
    }


    /// <summary>
    /// Silences the effects but leaves CurrentGameState unchanged.
    /// </summary>
    public void TimeTrialWin()
    {
        rearUpLoopAudioSource.SetActive(false);

        dustParticles.SetActive(false);

        lensFlare.enabled = false;

        isDrifted = false;
        brakesDriftSound.SetActive(false);
        NGUITools.SetActive(gameUIController.brakesDriftDangeurIcon, false);
        isRearUpActive = false;
        rearUpLoopAudioSource.SetActive(false);

    }


    /// <summary>
    /// A Border hit on the right stores its collider's world max x in rightvalue; a hit on the left
    /// stores its min x in leftvalue. Misses leave the old values.
    /// </summary>
    private void CheckToSidesCollision()
    {
        RaycastHit hit;

        if (Physics.Raycast(transform.position, transform.right, out hit, checkDist, EnemyAndWallLayer))
        {
            if (hit.distance < checkDist)
            {
                if (hit.transform.tag == "Border")
                {
                    rightvalue = hit.transform.GetComponent<Collider>().bounds.max.x;
                }

            }
        }


        RaycastHit hit1;

        if (Physics.Raycast(transform.position, -transform.right, out hit1, checkDist, EnemyAndWallLayer))
        {
            if (hit1.distance < checkDist)
            {
                if (hit1.transform.tag == "Border")
                {
                    leftvalue = hit1.transform.GetComponent<Collider>().bounds.min.x;
                }
            }
        }

    }


    private void GearChanging()
    {
        // With tempMaxSpeed 35 and speed 20, f is 0.571; in gear 1 the up limit is 0.5, so it
        // shifts to gear 2. At most one shift happens per call in each direction.
        float f = Mathf.Abs(speed / tempMaxSpeed);
        float upgearlimit = (1f / NoOfGears) * (cur_GearNum + 1);
        float downgearlimit = (1f / NoOfGears) * (cur_GearNum);

        if (cur_GearNum > 0 && f < downgearlimit)
        {
            cur_GearNum--;

            leftHandAnimator.SetBool("StartGearChange", true);

        }

        if (f > upgearlimit && (cur_GearNum < NoOfGears - 1))
        {
            cur_GearNum++;

            leftHandAnimator.SetBool("StartGearChange", true);
        }
    }


    // simple function to add a curved bias towards 1 for a value in the 0-1 range
    private static float CurveFactor(float factor)
    {
        // For example, 0.5 gives 0.75 and 1 gives 1.
        return 1 - (1 - factor) * (1 - factor);
    }


    // unclamped version of Lerp, to allow value to exceed the from-to range
    private static float ULerp(float from, float to, float value)
    {
        return (1.0f - value) * from + value * to;
    }



    //simulate the engine revs by setting the pitch based on current speed and gear

    void CalculateGearFactor()
    {
        float f = (1f / NoOfGears);
        var targetGearFactor = Mathf.InverseLerp(f * cur_GearNum, f * (cur_GearNum + 1), Mathf.Abs(speed / tempMaxSpeed));
        m_GearFactor = Mathf.Lerp(m_GearFactor, targetGearFactor, UnityEngine.Time.deltaTime * 5f);


    }



    /// <summary>
    /// With m_RevRangeBoundary 1 and gear 2, gearNumFactor is 0.5, the minimum is CurveFactor(0.5)
    /// = 0.75 and the maximum is 1, so Revs runs from 0.75 to 1 within the gear.
    /// </summary>
    void CalculateRevs()
    {
        CalculateGearFactor();

        float gearNumFactor = cur_GearNum / (float)NoOfGears;
        float revsRangeMin = ULerp(0f, m_RevRangeBoundary, CurveFactor(gearNumFactor));
        float revsRangeMax = ULerp(m_RevRangeBoundary, 1f, gearNumFactor);
        Revs = ULerp(revsRangeMin, revsRangeMax, m_GearFactor);
    }

    /// <summary>
    /// Clamps time to 0..1, returns from at 0 and to at 1, and overshoots and settles between them.
    /// </summary>
    public static float Spring(float from, float to, float time)
    {
        time = Mathf.Clamp01(time);
        time = (Mathf.Sin(time * Mathf.PI * (0.2f + 2.5f * time * time * time)) * Mathf.Pow(1f - time, 2.2f) + time) * (1f + (1.2f * (1f - time)));
        return from + (to - from) * time;
    }

    /// <summary>
    /// Charging adds 0.00045 * displayed speed / 60 per physics step above 60: at 90 that is
    /// 0.000675, so about 1480 steps to fill. While active, the meter drains 0.0005 per step, and
    /// rear-up ends when the meter is empty or the displayed speed is 45 or lower.
    /// </summary>
    void RearUpController()
    {
        if (!isRearUpActive)
        {
            if (curSpeedMetric > 60 && rearUpCharge < 1)
            {
                rearUpCharge += 0.00045f * curSpeedMetric / 60;
            }

            if (rearUpCharge >= 1)
            {
                rearUpCharge = 1;
            }

            tempMaxSpeed = MaxSpeed;

        }

        else
        {
            if (curSpeedMetric > 45)
            {
                if (rearUpCharge > 0)
                {
                    rearUpCharge -= 0.0005f;
                }

                else
                {
                    rearUpCharge = 0;
                    isRearUpActive = false;
                }
            }

            else
            {
                isRearUpActive = false;

                rearUpCharge = 0;
            }
            tempMaxSpeed = MaxSpeed * 1.2f;

        }

        //REAR_UP ACTIVATED
        if (isRearUpActive)
        {
            // The loop sound starts 1.9 s after the rear-up sound, unless deactivation cancels it
            // first.
            if (allowRearUpSound)
            {
                audioSource.PlayOneShot(rearUpSound);

                Invoke("PlayeRearUpLoop", 1.9f);

                allowRearUpSound = false;
            }

            if (!allowRearDownSound)
            {
                allowRearDownSound = true;
            }
        }

        //REAR_UP DEACTIVATED
        else
        {
            if (!allowRearUpSound)
            {
                allowRearUpSound = true;

            }


            // Runs once per deactivation: it stops and cancels the loop, plays the down sound,
            // empties the meter and cuts speed by 8.
            if (allowRearDownSound == true)
            {
                rearUpLoopAudioSource.SetActive(false);
                if (IsInvoking("PlayeRearUpLoop"))
                {
                    CancelInvoke("PlayeRearUpLoop");
                }

                audioSource.PlayOneShot(rearDownSound);

                allowRearDownSound = false;
                rearUpCharge = 0;


                speed -= 8;
            }


        }

        rearUpScaleSprite.fillAmount = rearUpCharge;
    }

    /// <summary>
    /// Called through Invoke by its name string, so renaming it breaks both the delayed start and
    /// the cancel.
    /// </summary>
    void PlayeRearUpLoop()
    {
        rearUpLoopAudioSource.SetActive(true);
    }




    /// <summary>
    /// Shifts the flare sideways by curSpin / 3 plus the random offset; at maximum spin 8 that is
    /// about plus or minus 2.67.
    /// </summary>
    void SunFlareMoving()
    {
        if (allowSunFlare)
        {
            lensFlareT.localPosition = new Vector3(curSpin / 3 + lensFlareCenterDelayX, 4.05f, -3f);
        }

    }

}
