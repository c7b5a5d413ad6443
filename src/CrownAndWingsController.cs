/*
 * Tracks two stored power-ups, wings and crown, each earned by collecting two pieces and saved to
 * PlayerPrefs as a use count. Pickups call AddWingsPieses or AddCrownPieses, and the second piece
 * adds a use. BtnsTimer fills the button's timer sprite by half a sprite per piece, taking one
 * second for each half. StartFly or StartCrown spends a use and sets a counting flag, and
 * CountPowerUpsTimer then drains that same sprite from full to empty over a duration read from
 * poweUpsUGUI. FixedUpdate runs both timers on every physics step, and it shows the wings or crown
 * object and locks both buttons while poweUpsUGUI reports an active state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CrownAndWingsController : MonoBehaviour {
    /// <summary>
    /// These are one-shot latches: while one is true, the next timer step records its start time
    /// and clears it, and it is set again when that fill or countdown ends. The crown and wings
    /// countdowns share a single power-up latch.
    /// </summary>
    bool allowGetStartWingsPiesesTime = true;
    bool allowGetStartCrownPiesesTime = true;
    bool allowGetPowerUpsTimerTime = true;

    /// <summary>
    /// This is the blink period of the timer tint in the last five seconds; it starts at 0.2 s and
    /// becomes 0.25 s after the first countdown ends. colorChanger true picks red and false picks
    /// the default tint.
    /// </summary>
    float colorChanger_delay = 0.2f;
    bool colorChanger = true;

    /// <summary>
    /// allowShowCrownInTimer toggles at this period, and FixedUpdate reads that flag to blink
    /// crownGO.
    /// </summary>
    float powerUpsVisabilityCrownDelay = 0.1f;
    bool allowShowCrownInTimer = true;

    bool allowShowWingsInTimer = true;

    bool allowWingsRoaring = true;
    

    /// <summary>
    /// Stored uses are kept in PlayerPrefs; their labels and buttons show only while the count is
    /// above zero.
    /// </summary>
    public int wingsAttempts;
    public int crownAttempts;
    [SerializeField]
    GameObject wingsGO;
    [SerializeField]
    GameObject crownGO;
    [SerializeField]
    ParticleSystem crownParticles;
    [SerializeField]
    Animator wingsAnimator;
    [SerializeField]
    Animator lionAnimator;
    [SerializeField]
    PlayerPoweUpsUGUI poweUpsUGUI;
    [SerializeField]
    PlayerControls playerControls;
    [SerializeField]
    UILabel wingsNumLblNGUI;
    [SerializeField]
    UIButton wingsUIBtn;
    [SerializeField]
    UILabel crownNumLblNGUI;
    [SerializeField]
    UIButton crownUIBtn;
    [SerializeField]
    UISprite wingsTimer;
    [SerializeField]
    UISprite crownTimer;
    /// <summary>
    /// Pieces toward the next use range from 0 to 2, and only BtnsTimer resets them to 0.
    /// </summary>
    int crownPieses;
    int wingsPieses;

    /// <summary>
    /// Each new piece sets this to start a fill step in BtnsTimer, and it is cleared once that
    /// step's fill is done.
    /// </summary>
    bool allowAddCrownPiece = false;
    bool allowAddWingsPiece = false;

    float startWingsTimerTime;
    float startCrownTimerTime;

    [SerializeField]
    AudioClip powerUpsSound;

    /// <summary>
    /// This is true while a spent power-up counts down; BtnsTimer pauses the matching fill because
    /// both use one sprite.
    /// </summary>
    bool allowCrownTimerCount = false;
    bool allowWingsTimerCount = false;

    /// <summary>
    /// Pickup objects write and read these Time.time stamps to space out spawns.
    /// </summary>
    public float lastCollectedWingsTime;
    public float lastCollectedCrownTime;

    private void Start()
    {
        // PlayerPrefs.GetFloat returns 0 for a missing key, so with no saved setting the source
        // starts muted.
        GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SoundVolSettings");
        // A missing key loads as zero uses, which hides the counter label's parent and disables
        // the button.
        if (PlayerPrefs.HasKey("SavedWingsAttempts")) {
            wingsAttempts = PlayerPrefs.GetInt("SavedWingsAttempts");
        } else {
            wingsAttempts = 0;
        }

        if (wingsAttempts > 0) {
            NGUITools.SetActive(wingsNumLblNGUI.transform.parent.gameObject ,true);
            wingsUIBtn.isEnabled = true;
            wingsNumLblNGUI.text = wingsAttempts.ToString();
        } else {
            NGUITools.SetActive(wingsNumLblNGUI.transform.parent.gameObject, false);
            wingsUIBtn.isEnabled = false;
        }



        if (PlayerPrefs.HasKey("SavedCrownAttempts")) {
            crownAttempts = PlayerPrefs.GetInt("SavedCrownAttempts");
        } else {
            crownAttempts = 0;
        }

        if (crownAttempts > 0) {
            NGUITools.SetActive(crownNumLblNGUI.transform.parent.gameObject, true);
            crownUIBtn.isEnabled = true;
            crownNumLblNGUI.text = crownAttempts.ToString();
        } else {
            NGUITools.SetActive(crownNumLblNGUI.transform.parent.gameObject, false);
            crownUIBtn.isEnabled = false;
        }
    }

    
    /// <summary>
    /// Pieces cap at 2; the second piece converts the pair into one stored use, and BtnsTimer later
    /// resets the count to 0 once the fill animation reaches 1. A piece picked up before that is
    /// lost.
    /// </summary>
    public void AddWingsPieses() {
        if (wingsPieses < 2) {
            wingsPieses++;
            // This starts a fill step in BtnsTimer, and invert flips the fill direction back from
            // the draining mode used by CountPowerUpsTimer.
            allowAddWingsPiece = true; 
            wingsTimer.invert = true;

            if (wingsPieses == 2) {
                AddWingsAttempts();
                wingsUIBtn.isEnabled = true;
            }
        }

    }

    /// <summary>
    /// Adds one use, saves it at once, and reveals the counter and the button.
    /// </summary>
    public void AddWingsAttempts() {
        wingsAttempts++;
        PlayerPrefs.SetInt("SavedWingsAttempts", wingsAttempts);
        wingsNumLblNGUI.text = wingsAttempts.ToString();
        wingsUIBtn.isEnabled = true;
        NGUITools.SetActive(wingsNumLblNGUI.transform.parent.gameObject, true);
    }

    /// <summary>
    /// The count never goes below zero; reaching zero, or calling this with nothing left, hides the
    /// counter and disables the button. The count is saved in every case.
    /// </summary>
    public void DecreaseWingsAttempts()
    {
        if (wingsAttempts > 0)
        {
            wingsAttempts--;
            wingsNumLblNGUI.text = wingsAttempts.ToString();
            if (wingsAttempts <= 0)
            {
                wingsAttempts = 0;
                wingsUIBtn.isEnabled = false;
                NGUITools.SetActive(wingsNumLblNGUI.transform.parent.gameObject, false);
            }
        }
        else {
            wingsAttempts = 0;
            wingsUIBtn.isEnabled = false;
            NGUITools.SetActive(wingsNumLblNGUI.transform.parent.gameObject, false);
        }
        PlayerPrefs.SetInt("SavedWingsAttempts", wingsAttempts);
    }

    /// <summary>
    /// This does nothing when no uses remain. Otherwise it spends a use and jumps for 0.07 s, then
    /// starts the fly animation and sets allowWingsTimerCount so the next FixedUpdate begins the
    /// wings countdown.
    /// </summary>
    public IEnumerator StartFly() {
        if (wingsAttempts > 0) {
            poweUpsUGUI.ActivateState(PlayerPoweUpsUGUI.State.FastRun);
            DecreaseWingsAttempts();
            playerControls.jump = true;
            lionAnimator.SetBool("Jump", true);

            yield return new WaitForSeconds(0.07f);
            
            wingsAnimator.Play("StartFly");
            lionAnimator.SetBool("Fly", true);
            lionAnimator.SetBool("Jump", false);
            allowWingsTimerCount = true;
            playerControls.jump = false;

            playerControls.PlayWingsPowerUpsSound();
        }
    }

    /// <summary>
    /// Raises the StopFly animator flag for 0.14 s and then clears it, as a short pulse.
    /// </summary>
    public IEnumerator StopFly() {
        wingsAnimator.SetBool("StopFly", true);
        lionAnimator.SetBool("Fly", false);
        yield return new WaitForSeconds(0.14f);
        wingsAnimator.SetBool("StopFly", false);
    }

    void HideWings() {
        wingsAnimator.SetBool("StopFly", false);
    }


    public void AddCrownPieses()
    {
        if (crownPieses < 2)
        {
            crownPieses++;
            allowAddCrownPiece = true;
            crownTimer.invert = true;

            if (crownPieses == 2) {
                AddCrownAttempts();
                crownUIBtn.isEnabled = true;
            }
        }

    }

    public void AddCrownAttempts()
    {
        crownAttempts++;
        PlayerPrefs.SetInt("SavedCrownAttempts", crownAttempts);
        crownNumLblNGUI.text = crownAttempts.ToString();
        crownUIBtn.isEnabled = true;
        NGUITools.SetActive(crownNumLblNGUI.transform.parent.gameObject, true);
    }

    public void DecreaseCrownAttempts()
    {
        if (crownAttempts > 0)
        {
            crownAttempts--;
            crownNumLblNGUI.text = crownAttempts.ToString();
            if (crownAttempts <= 0)
            {
                crownAttempts = 0;
                crownUIBtn.isEnabled = false;
                NGUITools.SetActive(crownNumLblNGUI.transform.parent.gameObject, false);
            }
        }
        else
        {
            crownAttempts = 0;
            crownUIBtn.isEnabled = false;
            NGUITools.SetActive(crownNumLblNGUI.transform.parent.gameObject, false);
        }
        PlayerPrefs.SetInt("SavedCrownAttempts", crownAttempts);
    }

    /// <summary>
    /// A crown use is spent and the countdown started only if a use remains; in either case it
    /// yields once and ends.
    /// </summary>
    public IEnumerator StartCrown()
    {
        if (crownAttempts > 0)
        {
            poweUpsUGUI.ActivateState(PlayerPoweUpsUGUI.State.CoinMagnet);
            DecreaseCrownAttempts();
            allowCrownTimerCount = true;
            playerControls.PlayCrownPowerUpsSound();
        }
        yield return null;
    }

    public void PlayPowerUpsSound() {
        GetComponent<AudioSource>().PlayOneShot(powerUpsSound);
    }

    void BtnsTimer() {
        // This is skipped while the crown countdown owns crownTimer. With one piece the fill goes
        // from 0 to 0.5 over one second; Mathf.Lerp clamps, so at 0.4 s t is 0.2, and from 1 s on
        // t is exactly 0.5, which ends the step.
        if (allowAddCrownPiece && !allowCrownTimerCount) {
            if (crownPieses == 1)
            {
                if (allowGetStartCrownPiesesTime)
                {
                    startCrownTimerTime = Time.fixedTime;
                    allowGetStartCrownPiesesTime = false;
                }

                float t = Mathf.Lerp(0, 0.5f, Time.fixedTime - startCrownTimerTime);
                crownTimer.fillAmount = t;

                if (t == 0.5f) {
                    allowAddCrownPiece = false;
                    allowGetStartCrownPiesesTime = true;
                }
            }
            // The second half fills from 0.5 to 1 with its own start time. Reaching the clamped 1
            // empties the sprite and resets the pieces to 0, because the use was already added.
            if (crownPieses == 2)
            {
                if (allowGetStartCrownPiesesTime)
                {
                    startCrownTimerTime = Time.fixedTime;
                    allowGetStartCrownPiesesTime = false;
                }

                float t = Mathf.Lerp(0.5f, 1f, Time.fixedTime - startCrownTimerTime);
                crownTimer.fillAmount = t;

                if (t == 1)
                {
                    crownPieses = 0;
                    allowAddCrownPiece = false;
                    crownTimer.fillAmount = 0;
                    allowGetStartCrownPiesesTime = true;
                }
            }
        }


        // Works like the crown block, using the wings fields and wingsTimer.
        if (allowAddWingsPiece && !allowWingsTimerCount)
        {
            if (wingsPieses == 1)
            {
                if (allowGetStartWingsPiesesTime)
                {
                    startWingsTimerTime = Time.fixedTime;
                    allowGetStartWingsPiesesTime = false;
                }

                float t = Mathf.Lerp(0, 0.5f, Time.fixedTime - startWingsTimerTime);
                wingsTimer.fillAmount = t;

                if (t == 0.5f)
                {
                    allowAddWingsPiece = false;
                    allowGetStartWingsPiesesTime = true;
                }
            }
            if (wingsPieses == 2)
            {
                if (allowGetStartWingsPiesesTime)
                {
                    startWingsTimerTime = Time.fixedTime;
                    allowGetStartWingsPiesesTime = false;
                }

                float t = Mathf.Lerp(0.5f, 1f, Time.fixedTime - startWingsTimerTime);
                wingsTimer.fillAmount = t;

                if (t == 1)
                {
                    wingsPieses = 0;
                    allowAddWingsPiece = false;
                    wingsTimer.fillAmount = 0;
                    allowGetStartWingsPiesesTime = true;
                }
            }
        }
    }

    float startPowerUpsTimerTime;
    float nextIteration_colorChanger;
    float powerUpsVisabilityNextIteration;

    void CountPowerUpsTimer() {
        if (allowCrownTimerCount) {
            // On the first step of a countdown it records the start, resets the tint and restarts
            // the crown particles.
            if (allowGetPowerUpsTimerTime) {
                startPowerUpsTimerTime = Time.fixedTime;
                allowGetPowerUpsTimerTime = false;
                crownTimer.color = new Color(0, 0.918f, 1, 1);
                crownParticles.Stop();
                crownParticles.Play();
            }
            crownTimer.invert = false;
            float startT = Time.fixedTime - startPowerUpsTimerTime;

            // The fill drains from 1 to 0 over CoinMagnetDuration; with 10 s, 7.5 s elapsed gives
            // 0.25, and the clamped Lerp gives exactly 0 at the end.
            float t = Mathf.Lerp(1f, 0f, startT / poweUpsUGUI.CoinMagnetDuration);
            crownTimer.fillAmount = t;

            // With under five seconds left, the tint alternates between red and default and
            // crownGO's visibility toggles on their own periods.
            if (poweUpsUGUI.CoinMagnetDuration - startT < 5) {
                if (Time.fixedTime > nextIteration_colorChanger) {
                    if (colorChanger) {
                        crownTimer.color = Color.red;
                    } else {
                        crownTimer.color = new Color(0, 0.918f, 1, 1);
                    }
                    colorChanger = !colorChanger;
                    nextIteration_colorChanger = Time.fixedTime + colorChanger_delay;
                }
                if (Time.fixedTime > powerUpsVisabilityNextIteration) {
                    allowShowCrownInTimer = !allowShowCrownInTimer;
                    powerUpsVisabilityNextIteration = Time.fixedTime + powerUpsVisabilityCrownDelay;
                }
            } else {
                allowShowCrownInTimer = true;
            }

            // At the end it re-arms the latch and restores direction and tint; a single pending
            // piece lets BtnsTimer redraw its half fill.
            if (t == 0)
            {
                allowGetPowerUpsTimerTime = true;
                crownTimer.invert = true;
                allowCrownTimerCount = false;

                colorChanger = true;
                colorChanger_delay = 0.25f;

                crownTimer.color = new Color(0, 0.918f, 1, 1);
                
                if (crownPieses == 1) {
                    allowAddCrownPiece = true;
                }
            }
        }

        if (allowWingsTimerCount)
        {
            // The lion stays in Fly every step while the wings countdown runs, and the else branch
            // clears Fly otherwise.
            lionAnimator.SetBool("Fly", true);
            lionAnimator.SetBool("Jump", false);
            if (allowGetPowerUpsTimerTime)
            {
                startPowerUpsTimerTime = Time.fixedTime;
                allowGetPowerUpsTimerTime = false;
                wingsTimer.color = new Color(0, 0.918f, 1, 1);
            }
            wingsTimer.invert = false;
            float startT = Time.fixedTime - startPowerUpsTimerTime;

            // This drains over FastRunDuration and blinks red near the end, but without a
            // visibility toggle.
            float t = Mathf.Lerp(1f, 0f, startT / poweUpsUGUI.FastRunDuration);
            wingsTimer.fillAmount = t;

            if (poweUpsUGUI.FastRunDuration - startT < 5)
            {
                if (Time.fixedTime > nextIteration_colorChanger)
                {
                    if (colorChanger)
                    {
                        wingsTimer.color = Color.red;
                    }
                    else
                    {
                        wingsTimer.color = new Color(0, 0.918f, 1, 1);
                    }
                    colorChanger = !colorChanger;
                    nextIteration_colorChanger = Time.fixedTime + colorChanger_delay;
                }
            }
            else
            {
                allowShowWingsInTimer = true;
            }

            if (t == 0)
            {
                allowGetPowerUpsTimerTime = true;
                wingsTimer.invert = true;
                allowWingsTimerCount = false;

                colorChanger = true;
                colorChanger_delay = 0.25f;

                wingsTimer.color = new Color(0, 0.918f, 1, 1);

                if (wingsPieses == 1)
                {
                    allowAddWingsPiece = true;
                }
            }
        }
        else {
            lionAnimator.SetBool("Fly", false);
        }
        
    }
    /// <summary>
    /// CountPowerUpsTimer runs first, so a piece fill re-enabled by an ending countdown advances in
    /// the same step.
    /// </summary>
    private void FixedUpdate()
    {
        CountPowerUpsTimer();
        BtnsTimer();

        // This runs every step, so it overrides the button enabling done by the attempt methods
        // during any active state.
        if (poweUpsUGUI.CurrentPowerState == PlayerPoweUpsUGUI.State.FastRun)
        {
            wingsGO.SetActive(true);
            wingsUIBtn.isEnabled = false;
            crownUIBtn.isEnabled = false;
        }
        else if (poweUpsUGUI.CurrentPowerState == PlayerPoweUpsUGUI.State.CoinMagnet) {
            if (allowShowCrownInTimer)
            {
                crownGO.SetActive(true);
            }
            else {
                crownGO.SetActive(false);
            }
            wingsUIBtn.isEnabled = false;
            crownUIBtn.isEnabled = false;
        }
        else
        {
            crownGO.SetActive(false);
            wingsGO.SetActive(false);

            

            // With no active state, each button is re-enabled whenever it has a use left.
            if (wingsAttempts > 0)
            {
                wingsUIBtn.isEnabled = true;
            }

            if (crownAttempts > 0)
            {
                crownUIBtn.isEnabled = true;
            }
        }

    }
}
