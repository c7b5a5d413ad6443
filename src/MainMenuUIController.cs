/*
 * Runs the main-menu scene. Each Show method sets its own page flag and clears the other six, and
 * Escape returns from any sub-page to the main page. Lasting state lives in PlayerPrefs rather
 * than in fields: money, graphics and volume settings, chosen mode and location, unlocked
 * locations, bought bikes, the selected bike and the counters for the rating prompt. Start loads
 * this state into the widgets, spawns the saved bike and may open the store at once. Update hides
 * the other pages on its first frame, refreshes the money labels every frame and shows the ad
 * banner only while the garage is open. The garage steps through five bike prefabs, creating each
 * instance on first use and keeping one active, and purchases and unlocks subtract their price
 * from the stored money.
 */
using UnityEngine;

public class MainMenuUIController : MonoBehaviour
{
    //this is used to enable\disable UI elements
    //aka page blocks on main menu
    [SerializeField] private GameObject mainMenuPanel;
    [SerializeField] private GameObject locationsMenuPanel;
    [SerializeField] private GameObject settingsMenuPanel;
    [SerializeField] private GameObject sroreMenuPanel;
    [SerializeField] private GameObject infoPagePanel;
    [SerializeField] private GameObject privacyPolicyPagePanel;
    [SerializeField] private GameObject garagePanel;

    //this is audio source for MainMenu music
    public AudioSource mainMenuAudioSource;

    //total player's money block
    [SerializeField] private UILabel totalMoneyMainMenuLabel;
    [SerializeField] private UILabel totalMoneyGarageLabel;

    /// <summary>
    /// Starts true because the scene opens on the main page. Update reads it to choose between the
    /// quit interstitial and a return to the main page when Escape is pressed.
    /// </summary>
    private bool isMainMenuActive = true;

    public bool isLocationsMenuActive = false;//we need it to chek if location block is showing
    //while all other UI elements are showing

    private bool isSettingsMenuActive = false;//we need it to chek if setting block is showing
    //while all other UI elements are showing

    private bool isStoreMenuActive = false;
    /// <summary>
    /// Each of these is set true only by its own Show method and cleared by every other Show method
    /// in this class, so after any Show call exactly one page flag is true.
    /// </summary>
    private bool isInfoPageActive = false;
    private bool isPrivacyPolicyPageActive = false;
    private bool isGaragePageActive = false;

    //you can override button press delay (submenu 'touch' delay) 
    //here by typing your value
    private float buttonPressDelay = 0.2f;

    /// <summary>
    /// Read-only view of the main-page flag for other components. With no setter, only the Show
    /// methods here change it.
    /// </summary>
    public bool IsMainMenuActive
    {
        //we need it in GarageController
        get
        {
            return isMainMenuActive;
        }
    }

    /// <summary>
    /// Read-only view of the garage flag. Update uses the same flag to decide whether the ad banner
    /// should be on screen.
    /// </summary>
    public bool IsGaragePageActive
    {
        get
        {
            return isGaragePageActive;
        }
    }

    /// <summary>
    /// CheckGameSettings loads these from the MusicSettings and SoundVolSettings keys. The values
    /// go straight into AudioSource.volume and AudioListener.volume, which use a 0 to 1 range.
    /// </summary>
    [SerializeField] private UISlider musicSlider;
    [SerializeField] private UISlider soundSlider;

    /// <summary>
    /// Three exclusive quality toggles. Each Set…VideoCheckbox method turns one on and the other
    /// two off, matching the GraphicsSettings values 0, 1 and 2.
    /// </summary>
    [SerializeField] private UIToggle lowVideoSettingsCheckbox;
    [SerializeField] private UIToggle mediumVideoSettingsCheckbox;
    [SerializeField] private UIToggle highVideoSettingsCheckbox;

    /// <summary>
    /// The holder object is shown only on the high setting. The toggle mirrors the ShowSunLensFlare
    /// key, where 0 is off and 1 is on.
    /// </summary>
    [SerializeField] private UIToggle showSunLensFlareCheckbox;
    [SerializeField] private GameObject showSunLensFlareGO;

    //this is preloader for the game (to cover level transition process)
    [SerializeField] private GameObject preloaderPanel;

    [SerializeField] private StoreMenuController storeMenuController;

    //this is 'checkmarks' for game modes
    [SerializeField] private GameObject oneWayModeChooseSprite;
    [SerializeField] private GameObject twoWayModeChooseSprite;
    [SerializeField] private GameObject policePursuitModeChooseSprite;
    [SerializeField] private GameObject timeTrialModeChooseSprite;

    //this is 'checkmarks' for locations
    [SerializeField] private GameObject highwayLocationChooseSprite;
    [SerializeField] private GameObject desertLocationChooseSprite;
    [SerializeField] private GameObject cityLocationChooseSprite;

    //motorbikes prefabs 
    [SerializeField] private GameObject vespaMotorbikePrefab;
    [SerializeField] private GameObject yamahaYzf750rMotorbikePrefab;
    [SerializeField] private GameObject harleyDavidsonNRMotorbikePrefab;
    [SerializeField] private GameObject BMW1100RMotorbikePrefab;
    [SerializeField] private GameObject SUZUKIDR200SMotorbikePrefab;

    //this is currently active motorbike prefab instanse
    private GameObject curMotorbike;

    /// <summary>
    /// Scene instances of the prefabs above. ChooseMotorbike or ChooseMotorbikeAtStart creates each
    /// one on first use, and after that it is only switched on and off. Every Instantiate call is
    /// guarded by a null check, so each bike is created at most once per scene load.
    /// </summary>
    private GameObject vespaMotorbikeGO;
    private GameObject yamahaYzf750rMotorbikeGO;
    private GameObject harleyDavidsonNRMotorbikeGO;
    private GameObject BMW1100RMotorbikeGO;
    private GameObject SUZUKIDR200SMotorbikeGO;

    //vespa cost
    private int vespaPrice = 2000;

    //SuzukiDR200S cost
    private int suzukiDR200SPrice = 5000;

    //BMW1100R cost
    private int BMW1100RPrice = 8500;

    //YamahaYzf750r cost
    private int yamahaYzf750rPrice = 15000;

    //HarleyDavidsonNR cost
    private int harleyDavidsonNRPrice = 25000;

    //this is 'lock icons' for locked bikes
    [SerializeField] private GameObject buySuzukiDR200SBlock_GO;
    /// <summary>
    /// ChooseMotorbike shows the block for a browsed bike that has no bought key. CloseAllLockIcons
    /// and a successful BuyMotorbike hide it again.
    /// </summary>
    [SerializeField] private GameObject buyBMW1100RBlock_GO;
    [SerializeField] private GameObject buyYamahaYZF750RBlock_GO;
    [SerializeField] private GameObject buyHarleyDavidsonNRBlock_GO;

    //this is play button in garage section
    [SerializeField] private GameObject playBtnFromGarage_GO;

    //we need it to make script work correct when app loads
    //we need to disable menus from menu blocks on scene load
    private bool isInitComplete = false;

    //this is animating block 'You need more money!'
    [SerializeField] private UIPlayTween youNeedMoreMoneyBlock_PT;

    //AdMob
    private AdMobController adMobController;

    //rate us panel
    [SerializeField] private GameObject rateUsPanel_GO;

    //total number of availible motorbikes
    private int numOfAvailableBikes = 5;

    //number (index) of current motorbike 
    private int curBikesNum = 0;

    //some UILabels 
    [SerializeField] private UILabel bikeNameGarageLbl;
    /// <summary>
    /// Each garage stat appears twice, as label text and as a sprite fill. The fill is the label
    /// number divided by 100, so 45 becomes 0.45, and the two must be edited together.
    /// </summary>
    [SerializeField] private UILabel bikePriceGarageLbl;
    [SerializeField] private UILabel bikePowerGarageLbl;
    [SerializeField] private UISprite bikePowerGarageSprite;
    [SerializeField] private UILabel bikeBrakesGarageLbl;
    [SerializeField] private UISprite bikeBrakesGarageSprite;
    [SerializeField] private UILabel bikeHandligGarageLbl;
    [SerializeField] private UISprite bikeHandligGarageSprite;

    /// <summary>
    /// Order matters here. Settings are loaded first, and the money and mode keys get their
    /// first-launch defaults before SetLastChoosedGameMode reads them. The saved bike is spawned
    /// before anything can call ChooseMotorbike, which needs curMotorbike to be set.
    /// </summary>
    private void Start()
    {
        //preventing screen lock on all mobile platforms
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        //we need to unfreeze time in case player pressed "Pause/Menu" button
        //before "Quit to Main Menu" 
        Time.timeScale = 1f;

        //check all buttons in game settings section and rewrite it if need
        CheckGameSettings();

        //when player buys something instead of showing 
        //'YouNeedMoreMoney' label, we automatically show store screen
        if (PlayerPrefs.GetInt("AllowShowStoreScreen") == 1)
        {
            // _ShowStoreMenu resets AllowShowStoreScreen to 0, so this jump to the store happens
            // only once for each time the key holds 1 at scene start.
            _ShowStoreMenu();
        }

        //first time launch -- player gets 2000$
        if (!PlayerPrefs.HasKey("TotalMoney"))
        {
            // The starting balance reuses the first bike's price, 2000, rather than a separate
            // constant, so changing vespaPrice also changes the money a new player starts with.
            PlayerPrefs.SetInt("TotalMoney", vespaPrice);
        }

        //if it is first-time launch - write certain values to game preferences
        if (!PlayerPrefs.HasKey("CurGamenMode"))
        {
            // Because the key is seeded here, the HasKey check in SetLastChoosedGameMode always
            // passes when Start calls it.
            PlayerPrefs.SetString("CurGamenMode", "OneWayMode");
        }

        // Sets the mode and location checkmarks from PlayerPrefs. A missing or unknown value falls
        // back to the first mode or to the highway location.
        SetLastChoosedGameMode();

        // Spawns and shows the saved bike and sets curBikesNum to match it, so the garage arrows
        // start from the right index.
        ChooseMotorbikeAtStart();

        //hide banner first
        adMobController = GameObject.Find("_AdMobController").GetComponent<AdMobController>();
        // GameObject.Find returns null when no object has that exact name. An object named
        // _AdMobController carrying that component must therefore exist in the scene, or the line
        // above throws. Update also uses this controller every frame.
        adMobController.HideBanner();

        // Invoke takes the method name as a string, so renaming ConnectToGPServices still compiles
        // but silently drops the call. The call runs 2 seconds after Start.
        Invoke("ConnectToGPServices", 2.0f);

        //rate us panel
        if (!PlayerPrefs.HasKey("NextRateUsPopupShowing"))
        {
            // Sets the first threshold for the rating prompt. The play counter below must exceed
            // it, so with 6 the panel first appears on the seventh start of this scene.
            PlayerPrefs.SetInt("NextRateUsPopupShowing", 6);
        }

        //show rate us panel with periodical delay
        if (!PlayerPrefs.HasKey("RateUsWasPressed"))
        {
            //now we are handling num of playings
            //so we can show rate us panel with a little random delay
            int curPlayings = 0;

            // Counts the starts of this scene, because Start runs each time the scene loads. Once
            // a RateUsWasPressed key exists, this whole block is skipped and counting stops.
            if (PlayerPrefs.HasKey("NumOfPlayings"))
            {
                curPlayings = PlayerPrefs.GetInt("NumOfPlayings");
            }

            curPlayings++;

            PlayerPrefs.SetInt("NumOfPlayings", curPlayings);

            //then show rate us panel
            if (curPlayings > PlayerPrefs.GetInt("NextRateUsPopupShowing"))
            {
                // Example: threshold 6 and a stored count of 6 give curPlayings 7, and 7 > 6 shows
                // the panel. It then appears on every later start until HideRateUsPanel raises the
                // threshold.
                ShowRateUsPanel();
            }
        }
    }

    /// <summary>
    /// Does three jobs each frame: a one-time hiding of sub-pages, Escape handling, and refreshing
    /// the money labels and the banner. The money labels are used without null checks, so they must
    /// be assigned in the inspector, and adMobController must have been found in Start.
    /// </summary>
    private void Update()
    {
        //we need it to make script work correct when app loads
        //we need to disable menus from menu blocks on scene load
        if (isInitComplete == false)
        {
            // Runs once, on the first frame after Start, so every sub-page is hidden no matter how
            // the panels were left in the scene.
            NGUITools.SetActive(locationsMenuPanel, false);
            NGUITools.SetActive(settingsMenuPanel, false);
            // The store stays open when Start opened it for the AllowShowStoreScreen flag.
            NGUITools.SetActive(sroreMenuPanel, isStoreMenuActive);
            NGUITools.SetActive(infoPagePanel, false);
            NGUITools.SetActive(privacyPolicyPagePanel, false);
            NGUITools.SetActive(garagePanel, false);

            isInitComplete = true;
        }

        //chek if ESC button is presset (on mobal devices it's BACK button)
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // The two checks are independent. On the main page, Escape only asks the ad controller
            // for its quit interstitial. From any sub-page, it returns to the main page. The Show
            // methods never leave the main flag true alongside a sub-page flag, so only one branch
            // acts per key press.
            if (isMainMenuActive)
            {
                //show quit popup
                adMobController.ShowInterstOnQuit();
            }

            if (isLocationsMenuActive || isSettingsMenuActive || isStoreMenuActive
            || isInfoPageActive || isGaragePageActive || isPrivacyPolicyPageActive)
            {
                ShowMainMenu();
            }
        }

        // Money is read from PlayerPrefs every frame. Purchases and unlocks write only to
        // PlayerPrefs, and they show on both labels on the next frame without any explicit
        // refresh.
        int totalMoneyVal = PlayerPrefs.GetInt("TotalMoney");

        totalMoneyMainMenuLabel.text = "$ " + totalMoneyVal.ToString();
        totalMoneyGarageLabel.text = "$ " + totalMoneyVal.ToString();

        //show hide banner
        if (isGaragePageActive == false)
        {
            // The banner follows the garage flag. Checking IsOnScreen first means Show and Hide
            // are called only when the banner's state differs from the flag, not on every frame.
            if (adMobController.bannerMainMenu.IsOnScreen)
            {
                adMobController.HideBannerMainMenu();
            }
        }
        else//isGaragePageActive == true
        {
            if (adMobController.bannerMainMenu.IsOnScreen == false)
            {
                adMobController.ShowBannerMainMenu();
            }
        }
    }

    /// <summary>
    /// Public entry point that forwards to a private twin doing the work. Of these pairs, only the
    /// store's adds a delay.
    /// </summary>
    public void ShowLocationMenu()
    {
        _ShowLocationMenu();
    }

    private void _ShowLocationMenu()
    {
        // Hides the main page and the garage but leaves the other sub-panels as they are.
        NGUITools.SetActive(locationsMenuPanel, true);
        NGUITools.SetActive(mainMenuPanel, false);
        NGUITools.SetActive(garagePanel, false);

        isLocationsMenuActive = true;
        isMainMenuActive = false;
        isSettingsMenuActive = false;
        isStoreMenuActive = false;
        isInfoPageActive = false;
        isPrivacyPolicyPageActive = false;
        isGaragePageActive = false;
    }

    public void ShowMainMenu()
    {
        _ShowMainMenu();
    }

    /// <summary>
    /// Shows the main page and hides all six sub-page panels. It is the single return path used by
    /// Escape, so it clears every flag and the garage state.
    /// </summary>
    private void _ShowMainMenu()
    {
        NGUITools.SetActive(mainMenuPanel, true);
        NGUITools.SetActive(locationsMenuPanel, false);
        NGUITools.SetActive(settingsMenuPanel, false);
        NGUITools.SetActive(sroreMenuPanel, false);
        NGUITools.SetActive(infoPagePanel, false);
        NGUITools.SetActive(privacyPolicyPagePanel, false);
        NGUITools.SetActive(garagePanel, false);

        isMainMenuActive = true;
        isLocationsMenuActive = false;
        isSettingsMenuActive = false;
        isStoreMenuActive = false;
        isInfoPageActive = false;
        isPrivacyPolicyPageActive = false;
        isGaragePageActive = false;

        // Reapplies the saved bike, so a locked bike that was only being browsed in the garage is
        // swapped back to the stored one. Then any lock icon still visible is cleared.
        ChooseMotorbikeAtStart();
        CloseAllLockIcons();
    }

    public void ShowSettingsMenu()
    {
        _ShowSettingsMenu();
    }

    private void _ShowSettingsMenu()
    {
        // Toggles only the settings and main panels. All other flags are still reset so that
        // Escape can return from here.
        NGUITools.SetActive(settingsMenuPanel, true);
        NGUITools.SetActive(mainMenuPanel, false);

        isSettingsMenuActive = true;
        isLocationsMenuActive = false;
        isMainMenuActive = false;
        isStoreMenuActive = false;
        isInfoPageActive = false;
        isPrivacyPolicyPageActive = false;
        isGaragePageActive = false;
    }

    public void ShowStoreMenu()
    {
        // The store opens after buttonPressDelay, 0.2 seconds, through a string-named Invoke.
        // Renaming _ShowStoreMenu therefore breaks this call without a compile error.
        Invoke("_ShowStoreMenu", buttonPressDelay);
    }

    /// <summary>
    /// Start calls this directly, without the delay, when the AllowShowStoreScreen key is 1.
    /// </summary>
    private void _ShowStoreMenu()
    {
        NGUITools.SetActive(sroreMenuPanel, true);
        NGUITools.SetActive(mainMenuPanel, false);

        isStoreMenuActive = true;
        isSettingsMenuActive = false;
        isLocationsMenuActive = false;
        isMainMenuActive = false;
        isInfoPageActive = false;
        isPrivacyPolicyPageActive = false;
        isGaragePageActive = false;

        // Clearing the key makes the automatic store jump in Start a one-time event: opening the
        // store by any route uses it up.
        PlayerPrefs.SetInt("AllowShowStoreScreen", 0);
    }

    public void ShowInfoPageMenu()
    {
        _ShowInfoPageMenu();
    }

    private void _ShowInfoPageMenu()
    {
        NGUITools.SetActive(infoPagePanel, true);
        NGUITools.SetActive(mainMenuPanel, false);

        isInfoPageActive = true;
        isStoreMenuActive = false;
        isSettingsMenuActive = false;
        isLocationsMenuActive = false;
        isMainMenuActive = false;
        isPrivacyPolicyPageActive = false;
        isGaragePageActive = false;
    }

    public void ShowPrivacyPolicyPageMenu()
    {
        _ShowPrivacyPolicyPageMenu();
    }

    private void _ShowPrivacyPolicyPageMenu()
    {
        NGUITools.SetActive(privacyPolicyPagePanel, true);
        NGUITools.SetActive(mainMenuPanel, false);

        isPrivacyPolicyPageActive = true;
        isInfoPageActive = false;
        isStoreMenuActive = false;
        isSettingsMenuActive = false;
        isLocationsMenuActive = false;
        isMainMenuActive = false;
        isGaragePageActive = false;
    }

    public void ShowGarageMenu()
    {
        _ShowGarageMenu();
    }

    private void _ShowGarageMenu()
    {
        NGUITools.SetActive(garagePanel, true);
        // Hides only the main panel. Setting the garage flag also makes Update show the ad banner
        // on the next frame.
        NGUITools.SetActive(mainMenuPanel, false);

        isGaragePageActive = true;
        isInfoPageActive = false;
        isPrivacyPolicyPageActive = false;
        isStoreMenuActive = false;
        isSettingsMenuActive = false;
        isLocationsMenuActive = false;
        isMainMenuActive = false;
    }

    private void CheckGameSettings()
    {
        // The settings panel is made active while its sliders and toggles are written, then hidden
        // again at the end of this method. Update also hides it on its first frame.
        NGUITools.SetActive(settingsMenuPanel, true);

        //check game graphics level
        if (PlayerPrefs.HasKey("GraphicsSettings"))
        {
            int graphicsSettings = PlayerPrefs.GetInt("GraphicsSettings");

            // A stored value other than 0, 1 or 2 matches none of these branches, so the quality
            // level and the checkboxes stay as they are.
            if (graphicsSettings == 0)
            {
                QualitySettings.SetQualityLevel(0);
                SetLowVideoCheckbox();
            }
            else if (graphicsSettings == 1)
            {
                QualitySettings.SetQualityLevel(1);
                SetMediumVideoCheckbox();
            }
            else if (graphicsSettings == 2)
            {
                QualitySettings.SetQualityLevel(2);
                SetHighVideoCheckbox();
            }
        }
        else
        {
            // A first launch defaults to the middle setting. On this path, only the stored value
            // and the checkboxes change, and QualitySettings is not called.
            PlayerPrefs.SetInt("GraphicsSettings", 1);
            SetMediumVideoCheckbox();
        }

        //Music volume
        if (PlayerPrefs.HasKey("MusicSettings"))
        {
            // The stored volume is applied to the slider and to the menu music source, and the
            // source is enabled in both branches.
            float musicValue = PlayerPrefs.GetFloat("MusicSettings");

            musicSlider.value = musicValue;

            mainMenuAudioSource.volume = musicValue;
            mainMenuAudioSource.enabled = true;
        }
        else
        {
            // With no key, full volume 1.0 is stored and applied, so the next load takes the
            // branch above.
            PlayerPrefs.SetFloat("MusicSettings", 1.0f);

            musicSlider.value = 1.0f;

            mainMenuAudioSource.volume = 1.0f;
            mainMenuAudioSource.enabled = true;
        }

        //SFX volume
        if (PlayerPrefs.HasKey("SoundVolSettings"))
        {
            // Sound volume is applied in two places. AudioListener.volume scales all audio heard
            // in the scene, including the music source above, and this object's own AudioSource
            // gets the same value.
            float soundValue = PlayerPrefs.GetFloat("SoundVolSettings");

            soundSlider.value = soundValue;

            AudioListener.volume = soundValue;
            GetComponent<AudioSource>().volume = soundValue;
        }
        else
        {
            PlayerPrefs.SetFloat("SoundVolSettings", 1.0f);

            soundSlider.value = 1.0f;

            AudioListener.volume = 1.0f;
            GetComponent<AudioSource>().volume = 1.0f;
        }

        NGUITools.SetActive(settingsMenuPanel, false);
    }

    /// <summary>
    /// Sets this object's AudioSource and stores the value, but leaves AudioListener.volume
    /// unchanged. CheckGameSettings applies the stored value to both on the next scene load.
    /// </summary>
    public void SetSoundVolume(float val)
    {
        GetComponent<AudioSource>().volume = val;

        PlayerPrefs.SetFloat("SoundVolSettings", val);
    }

    /// <summary>
    /// Also forces the flare preference off, so dropping below high quality resets ShowSunLensFlare
    /// to 0 instead of keeping the earlier choice.
    /// </summary>
    public void SetLowVideoCheckbox()
    {
        lowVideoSettingsCheckbox.value = true;
        mediumVideoSettingsCheckbox.value = false;
        highVideoSettingsCheckbox.value = false;


        //show sun lens flare settings
        //only on High video settings
        NGUITools.SetActive(showSunLensFlareGO, false);
        showSunLensFlareCheckbox.value = false;
        PlayerPrefs.SetInt("ShowSunLensFlare", 0);
    }

    /// <summary>
    /// Matches the low setting except for which checkbox is on, and it clears the flare preference
    /// in the same way.
    /// </summary>
    public void SetMediumVideoCheckbox()
    {
        lowVideoSettingsCheckbox.value = false;
        mediumVideoSettingsCheckbox.value = true;
        highVideoSettingsCheckbox.value = false;

        //show sun lens flare settings
        //only on High video settings
        NGUITools.SetActive(showSunLensFlareGO, false);
        showSunLensFlareCheckbox.value = false;
        PlayerPrefs.SetInt("ShowSunLensFlare", 0);
    }

    /// <summary>
    /// Unlike the lower settings, this keeps the stored flare choice and only refreshes the
    /// checkbox to match it.
    /// </summary>
    public void SetHighVideoCheckbox()
    {
        lowVideoSettingsCheckbox.value = false;
        mediumVideoSettingsCheckbox.value = false;
        highVideoSettingsCheckbox.value = true;

        //show sun lens flare settings
        //only on High video settings
        NGUITools.SetActive(showSunLensFlareGO, true);

        // CheckLensFlareSettings reads GraphicsSettings from PlayerPrefs, and this method does not
        // write that key. The flare option stays visible only if 2 is already stored when this
        // runs; otherwise the holder shown just above is hidden again.
        CheckLensFlareSettings();
    }

    /// <summary>
    /// Flips the stored flare preference and the checkbox together. A missing key or 0 becomes 1
    /// (on), 1 becomes 0 (off), and any other stored value is left unchanged.
    /// </summary>
    public void SetSunLensFlareCheckbox()
    {
        if (PlayerPrefs.HasKey("ShowSunLensFlare") == false)
        {
            showSunLensFlareCheckbox.value = true;
            PlayerPrefs.SetInt("ShowSunLensFlare", 1);
        }
        else
        {
            if (PlayerPrefs.GetInt("ShowSunLensFlare") == 0)
            {
                showSunLensFlareCheckbox.value = true;
                PlayerPrefs.SetInt("ShowSunLensFlare", 1);
            }
            else if (PlayerPrefs.GetInt("ShowSunLensFlare") == 1)
            {
                showSunLensFlareCheckbox.value = false;
                PlayerPrefs.SetInt("ShowSunLensFlare", 0);
            }
        }
    }

    //now this is used only in SetHighVideoCheckbox() 
    //we need it to show sun lens flare option
    public void CheckLensFlareSettings()
    {
        // A missing ShowSunLensFlare key counts as off here. Stored values other than 0 and 1
        // leave the checkbox as it was.
        if (PlayerPrefs.GetInt("GraphicsSettings") == 2)
        {
            NGUITools.SetActive(showSunLensFlareGO, true);

            //update sun lens flare setting checkbox
            if (PlayerPrefs.HasKey("ShowSunLensFlare") == false)
            {
                showSunLensFlareCheckbox.value = false;
            }
            else
            {
                if (PlayerPrefs.GetInt("ShowSunLensFlare") == 0)
                {
                    showSunLensFlareCheckbox.value = false;
                }
                else if (PlayerPrefs.GetInt("ShowSunLensFlare") == 1)
                {
                    showSunLensFlareCheckbox.value = true;
                }
            }
        }
        else //if not high video setings -- always hide sun lens flare
        {
            //hide sun lens flare settings
            //only on High video settings
            NGUITools.SetActive(showSunLensFlareGO, false);
        }
    }

    /// <summary>
    /// Each mode method writes its mode name under the CurGamenMode key and shows only its own
    /// checkmark. The key string must match exactly wherever it is read, including in
    /// SetLastChoosedGameMode and Start.
    /// </summary>
    public void ChooseOneWayMode()
    {
        PlayerPrefs.SetString("CurGamenMode", "OneWayMode");
        NGUITools.SetActive(oneWayModeChooseSprite, true);
        NGUITools.SetActive(twoWayModeChooseSprite, false);
        NGUITools.SetActive(policePursuitModeChooseSprite, false);
        NGUITools.SetActive(timeTrialModeChooseSprite, false);
    }

    public void ChooseTwoWayMode()
    {
        PlayerPrefs.SetString("CurGamenMode", "TwoWayMode");
        NGUITools.SetActive(oneWayModeChooseSprite, false);
        NGUITools.SetActive(twoWayModeChooseSprite, true);
        NGUITools.SetActive(policePursuitModeChooseSprite, false);
        NGUITools.SetActive(timeTrialModeChooseSprite, false);
    }

    public void ChoosePolicePursuitMode()
    {
        PlayerPrefs.SetString("CurGamenMode", "PolicePursuitMode");
        NGUITools.SetActive(oneWayModeChooseSprite, false);
        NGUITools.SetActive(twoWayModeChooseSprite, false);
        NGUITools.SetActive(policePursuitModeChooseSprite, true);
        NGUITools.SetActive(timeTrialModeChooseSprite, false);
    }

    public void ChooseTimeTrialMode()
    {
        PlayerPrefs.SetString("CurGamenMode", "TimeTrialMode");
        NGUITools.SetActive(oneWayModeChooseSprite, false);
        NGUITools.SetActive(twoWayModeChooseSprite, false);
        NGUITools.SetActive(policePursuitModeChooseSprite, false);
        NGUITools.SetActive(timeTrialModeChooseSprite, true);
    }

    //LOCATIONS
    public void ChooseHighwayModeBtn()
    {
        // Highway needs no unlock check, which is why it is the fallback for a missing or unknown
        // location.
        PlayerPrefs.SetString("CurLocationMode", "Highway");
        NGUITools.SetActive(highwayLocationChooseSprite, true);
        NGUITools.SetActive(desertLocationChooseSprite, false);
        NGUITools.SetActive(cityLocationChooseSprite, false);
    }

    public void ChooseDesertModeBtn()
    {
        // Selecting a locked location does nothing: neither the stored location nor the checkmarks
        // change, so the previous choice stays.
        if (PlayerPrefs.GetInt("IsDesertUnlocked") == 1)
        {
            PlayerPrefs.SetString("CurLocationMode", "Desert");
            NGUITools.SetActive(highwayLocationChooseSprite, false);
            NGUITools.SetActive(desertLocationChooseSprite, true);
            NGUITools.SetActive(cityLocationChooseSprite, false);
        }
    }

    public void ChooseCityModeBtn()
    {
        // Follows the same rule as the desert: only an IsCityUnlocked value of exactly 1 allows
        // the switch.
        if (PlayerPrefs.GetInt("IsCityUnlocked") == 1)
        {
            PlayerPrefs.SetString("CurLocationMode", "City");
            NGUITools.SetActive(highwayLocationChooseSprite, false);
            NGUITools.SetActive(desertLocationChooseSprite, false);
            NGUITools.SetActive(cityLocationChooseSprite, true);
        }
    }

    private void SetLastChoosedGameMode()
    {
        // An unknown stored name falls to the default branch, which also rewrites the key to
        // OneWayMode through ChooseOneWayMode.
        if (PlayerPrefs.HasKey("CurGamenMode"))
        {
            string curGameModeVal = PlayerPrefs.GetString("CurGamenMode");
            switch (curGameModeVal)
            {
                case "OneWayMode":
                    ChooseOneWayMode();
                    break;
                case "TwoWayMode":
                    ChooseTwoWayMode();
                    break;
                case "PolicePursuitMode":
                    ChoosePolicePursuitMode();
                    break;
                case "TimeTrialMode":
                    ChooseTimeTrialMode();
                    break;
                default:
                    ChooseOneWayMode();
                    break;
            }
        }

        // If the stored location is Desert or City but its unlock flag is not 1, the Choose call
        // does nothing, and this method leaves the location checkmarks as they were.
        if (PlayerPrefs.HasKey("CurLocationMode"))
        {
            string curLocationModeVal = PlayerPrefs.GetString("CurLocationMode");
            switch (curLocationModeVal)
            {
                case "Highway":
                    ChooseHighwayModeBtn();
                    break;
                case "Desert":
                    ChooseDesertModeBtn();
                    break;
                case "City":
                    ChooseCityModeBtn();
                    break;
                default:
                    ChooseHighwayModeBtn();
                    break;
            }
        }
        else
        {
            ChooseHighwayModeBtn();
        }
    }

    public void ShowPreloaderPanel()
    {
        // Only shows the loading cover; nothing in this class hides it again.
        NGUITools.SetActive(preloaderPanel, true);
    }

    public void ChangeMainMenuSoundVolume(float val)
    {
        // Changes only this object's AudioSource and stores nothing, unlike SetSoundVolume, so the
        // value does not survive the next scene load.
        GetComponent<AudioSource>().volume = val;
    }

    public void UnlockDesertMode()
    {
        // Example: with 15000 stored, the desert unlocks and 5000 remain. The inner check keeps an
        // already unlocked desert from being charged twice. With less than 10000 stored, nothing
        // happens and no message is shown.
        if (PlayerPrefs.GetInt("TotalMoney") >= 10000)
        {
            if (!PlayerPrefs.HasKey("IsDesertUnlocked") || PlayerPrefs.GetInt("IsDesertUnlocked") == 0)
            {
                PlayerPrefs.SetInt("IsDesertUnlocked", 1);

                int totalMoneyLeft = PlayerPrefs.GetInt("TotalMoney");
                totalMoneyLeft -= 10000;
                PlayerPrefs.SetInt("TotalMoney", totalMoneyLeft);
            }
        }
    }

    public void UnlockCityMode()
    {
        if (PlayerPrefs.GetInt("TotalMoney") >= 12000)
        {
            // Follows the same pattern with a cost of 12000. The unlock flag is written before the
            // money is taken, and both writes happen in this one call.
            if (!PlayerPrefs.HasKey("IsCityUnlocked") || PlayerPrefs.GetInt("IsCityUnlocked") == 0)
            {
                PlayerPrefs.SetInt("IsCityUnlocked", 1);

                int totalMoneyLeft = PlayerPrefs.GetInt("TotalMoney");
                totalMoneyLeft -= 12000;
                PlayerPrefs.SetInt("TotalMoney", totalMoneyLeft);
            }
        }
    }

    //button event handler
    public void ChooseNextBike()
    {
        // curBikesNum runs from 1 to numOfAvailableBikes and wraps. At 5, the increment gives 6,
        // which exceeds 5 and becomes 1. Indexes 1 to 5 follow the prices from 2000 up to 25000.
        curBikesNum++;

        if (curBikesNum > numOfAvailableBikes)
        {
            curBikesNum = 1;
        }

        // Maps the index to the names ChooseMotorbike expects. These must stay in step with
        // ChooseMotorbikeAtStart, which assigns the same index to each saved name.
        switch (curBikesNum)
        {
            case 1:
                ChooseMotorbike("Vespa");
                break;
            case 2:
                ChooseMotorbike("SUZUKIDR200S");
                break;
            case 3:
                ChooseMotorbike("BMW1100R");
                break;
            case 4:
                ChooseMotorbike("YamahaYZF750R");
                break;
            case 5:
                ChooseMotorbike("HarleyDavidsonNR");
                break;
            default:
                ChooseMotorbike("Vespa");
                break;
        }

        // For a locked bike, the logged name is still the last stored one, because ChooseMotorbike
        // stores only owned bikes.
        print("curBikesNum: " + curBikesNum + ", " + PlayerPrefs.GetString("MotorbikeName"));
    }

    //button event handler
    public void ChoosePreviousBike()
    {
        curBikesNum--;

        // Wraps the other way: from 1, the decrement gives 0, which becomes numOfAvailableBikes,
        // that is 5.
        if (curBikesNum < 1)
        {
            curBikesNum = numOfAvailableBikes;
        }

        switch (curBikesNum)
        {
            case 1:
                ChooseMotorbike("Vespa");
                break;
            case 2:
                ChooseMotorbike("SUZUKIDR200S");
                break;
            case 3:
                ChooseMotorbike("BMW1100R");
                break;
            case 4:
                ChooseMotorbike("YamahaYZF750R");
                break;
            case 5:
                ChooseMotorbike("HarleyDavidsonNR");
                break;
            default:
                ChooseMotorbike("Vespa");
                break;
        }

        print("curBikesNum: " + curBikesNum + ", " + PlayerPrefs.GetString("MotorbikeName"));
    }

    /// <summary>
    /// Shows one bike in the garage. It clears the lock icons first, so at most one is visible,
    /// creates the instance on first use, deactivates the previous instance and activates the new
    /// one. curMotorbike is used without a null check, so ChooseMotorbikeAtStart must have run
    /// first. MotorbikeName is written only for owned bikes, while a locked bike gets its lock
    /// block and loses the play button.
    /// </summary>
    public void ChooseMotorbike(string bikeName)
    {
        //set all 'lock Icons' as false
        CloseAllLockIcons();

        switch (bikeName)
        {
            case "Vespa":
                // The first bike has no bought check, so it is always stored as the selection and
                // always playable.
                if (vespaMotorbikeGO == null)
                {
                    vespaMotorbikeGO = Instantiate(vespaMotorbikePrefab);
                }

                curMotorbike.SetActive(false);
                curMotorbike = vespaMotorbikeGO;
                curMotorbike.SetActive(true);
                PlayerPrefs.SetString("MotorbikeName", "Vespa");
                NGUITools.SetActive(playBtnFromGarage_GO, true);

                //set garage block stuff
                bikeNameGarageLbl.text = "Vespa 125 Primavera";
                bikePriceGarageLbl.text = "$" + vespaPrice.ToString();
                bikePowerGarageLbl.text = "30";
                // Each fill amount is the label value over 100 (30 gives 0.3). The same rule
                // applies in every case below and in ChooseMotorbikeAtStart.
                bikePowerGarageSprite.fillAmount = 0.3f;
                bikeBrakesGarageLbl.text = "20";
                bikeBrakesGarageSprite.fillAmount = 0.2f;
                bikeHandligGarageLbl.text = "60";
                bikeHandligGarageSprite.fillAmount = 0.6f;
                break;
            case "SUZUKIDR200S":
                if (SUZUKIDR200SMotorbikeGO == null)
                {
                    SUZUKIDR200SMotorbikeGO = Instantiate(SUZUKIDR200SMotorbikePrefab);
                }

                curMotorbike.SetActive(false);
                curMotorbike = SUZUKIDR200SMotorbikeGO;
                curMotorbike.SetActive(true);

                // Only the key's presence counts, not its value. BuyMotorbike writes 1, but any
                // stored value marks the bike as owned.
                if (PlayerPrefs.HasKey("IsSuzukiDR200SAlreadyBought"))
                {
                    PlayerPrefs.SetString("MotorbikeName", "SUZUKIDR200S");
                    NGUITools.SetActive(playBtnFromGarage_GO, true);
                }
                else
                {
                    NGUITools.SetActive(buySuzukiDR200SBlock_GO, true);
                    NGUITools.SetActive(playBtnFromGarage_GO, false);
                }

                //set garage block stuff
                bikeNameGarageLbl.text = "Sisuku DR200S";
                bikePriceGarageLbl.text = "$" + suzukiDR200SPrice.ToString();
                bikePowerGarageLbl.text = "45";
                bikePowerGarageSprite.fillAmount = 0.45f;
                bikeBrakesGarageLbl.text = "30";
                bikeBrakesGarageSprite.fillAmount = 0.3f;
                bikeHandligGarageLbl.text = "60";
                bikeHandligGarageSprite.fillAmount = 0.6f;
                break;
            case "BMW1100R":
                if (BMW1100RMotorbikeGO == null)
                {
                    BMW1100RMotorbikeGO = Instantiate(BMW1100RMotorbikePrefab);
                }

                curMotorbike.SetActive(false);
                curMotorbike = BMW1100RMotorbikeGO;
                curMotorbike.SetActive(true);

                if (PlayerPrefs.HasKey("IsBMW1100RAlreadyBought"))
                {
                    PlayerPrefs.SetString("MotorbikeName", "BMW1100R");
                    NGUITools.SetActive(playBtnFromGarage_GO, true);
                }
                else
                {
                    NGUITools.SetActive(buyBMW1100RBlock_GO, true);
                    NGUITools.SetActive(playBtnFromGarage_GO, false);
                }

                //set garage block stuff
                bikeNameGarageLbl.text = "BWM 1100 R";
                bikePriceGarageLbl.text = "$" + BMW1100RPrice.ToString();
                bikePowerGarageLbl.text = "55";
                bikePowerGarageSprite.fillAmount = 0.55f;
                bikeBrakesGarageLbl.text = "40";
                bikeBrakesGarageSprite.fillAmount = 0.4f;
                bikeHandligGarageLbl.text = "65";
                bikeHandligGarageSprite.fillAmount = 0.65f;
                break;
            case "YamahaYZF750R":
                if (yamahaYzf750rMotorbikeGO == null)
                {
                    yamahaYzf750rMotorbikeGO = Instantiate(yamahaYzf750rMotorbikePrefab);
                }

                curMotorbike.SetActive(false);
                curMotorbike = yamahaYzf750rMotorbikeGO;
                curMotorbike.SetActive(true);

                if (PlayerPrefs.HasKey("IsYamahaYZF750RAlreadyBought"))
                {
                    PlayerPrefs.SetString("MotorbikeName", "YamahaYZF750R");
                    NGUITools.SetActive(playBtnFromGarage_GO, true);
                }
                else
                {
                    NGUITools.SetActive(buyYamahaYZF750RBlock_GO, true);
                    NGUITools.SetActive(playBtnFromGarage_GO, false);
                }

                //set garage block stuff
                bikeNameGarageLbl.text = "Yahama 750 YZF-R7";
                bikePriceGarageLbl.text = "$" + yamahaYzf750rPrice.ToString();
                bikePowerGarageLbl.text = "65";
                bikePowerGarageSprite.fillAmount = 0.65f;
                bikeBrakesGarageLbl.text = "60";
                bikeBrakesGarageSprite.fillAmount = 0.6f;
                bikeHandligGarageLbl.text = "60";
                bikeHandligGarageSprite.fillAmount = 0.6f;
                break;
            case "HarleyDavidsonNR":
                if (harleyDavidsonNRMotorbikeGO == null)
                {
                    harleyDavidsonNRMotorbikeGO = Instantiate(harleyDavidsonNRMotorbikePrefab);
                }

                curMotorbike.SetActive(false);
                curMotorbike = harleyDavidsonNRMotorbikeGO;
                curMotorbike.SetActive(true);

                if (PlayerPrefs.HasKey("IsHarleyDavidsonNRAlreadyBought"))
                {
                    PlayerPrefs.SetString("MotorbikeName", "HarleyDavidsonNR");
                    NGUITools.SetActive(playBtnFromGarage_GO, true);
                }
                else
                {
                    NGUITools.SetActive(buyHarleyDavidsonNRBlock_GO, true);
                    NGUITools.SetActive(playBtnFromGarage_GO, false);
                }

                //set garage block stuff
                bikeNameGarageLbl.text = "Harlev Dawibson Night-Rod";
                bikePriceGarageLbl.text = "$" + harleyDavidsonNRPrice.ToString();
                bikePowerGarageLbl.text = "75";
                bikePowerGarageSprite.fillAmount = 0.75f;
                bikeBrakesGarageLbl.text = "70";
                bikeBrakesGarageSprite.fillAmount = 0.7f;
                bikeHandligGarageLbl.text = "55";
                bikeHandligGarageSprite.fillAmount = 0.55f;
                break;
            // Any unrecognised name is treated as the first bike, including storing it as the
            // selection.
            default:
                if (vespaMotorbikeGO == null)
                {
                    vespaMotorbikeGO = Instantiate(vespaMotorbikePrefab);
                }

                curMotorbike.SetActive(false);
                curMotorbike = vespaMotorbikeGO;
                curMotorbike.SetActive(true);
                PlayerPrefs.SetString("MotorbikeName", "Vespa");
                NGUITools.SetActive(playBtnFromGarage_GO, true);

                //set garage block stuff
                bikeNameGarageLbl.text = "Vespa 125 Primavera";
                bikePriceGarageLbl.text = "$" + vespaPrice.ToString();
                bikePowerGarageLbl.text = "30";
                bikePowerGarageSprite.fillAmount = 0.3f;
                bikeBrakesGarageLbl.text = "20";
                bikeBrakesGarageSprite.fillAmount = 0.2f;
                bikeHandligGarageLbl.text = "60";
                bikeHandligGarageSprite.fillAmount = 0.6f;
                break;
        }
    }

    /// <summary>
    /// Loads the stored bike into the garage at scene start and whenever the main page is shown.
    /// Unlike ChooseMotorbike, it null-checks curMotorbike, because the first call happens before
    /// any bike is shown. It also sets curBikesNum, so the arrows continue from the loaded bike.
    /// </summary>
    private void ChooseMotorbikeAtStart()
    {
        if (!PlayerPrefs.HasKey("MotorbikeName"))
        {
            if (vespaMotorbikeGO == null)
            {
                vespaMotorbikeGO = Instantiate(vespaMotorbikePrefab);
            }

            // On first launch, the new instance becomes the current bike, and the first bike is
            // stored as the selection with index 1.
            curMotorbike = vespaMotorbikeGO;
            PlayerPrefs.SetString("MotorbikeName", "Vespa");
            NGUITools.SetActive(playBtnFromGarage_GO, true);
            curBikesNum = 1;

            //set garage block stuff
            bikeNameGarageLbl.text = "Vespa 125 Primavera";
            bikePriceGarageLbl.text = "$" + vespaPrice.ToString();
            bikePowerGarageLbl.text = "30";
            bikePowerGarageSprite.fillAmount = 0.3f;
            bikeBrakesGarageLbl.text = "20";
            bikeBrakesGarageSprite.fillAmount = 0.2f;
            bikeHandligGarageLbl.text = "60";
            bikeHandligGarageSprite.fillAmount = 0.6f;
        }
        else
        {
            string motorbikeName = PlayerPrefs.GetString("MotorbikeName");
            // The saved bike is always an owned one, so the garage can start it.
            NGUITools.SetActive(playBtnFromGarage_GO, true);

            // Each named case writes the same name back to MotorbikeName. Only the default branch
            // changes the stored value, replacing an unknown name with the first bike.
            switch (motorbikeName)
            {
                case "Vespa":
                    if (vespaMotorbikeGO == null)
                    {
                        vespaMotorbikeGO = Instantiate(vespaMotorbikePrefab);
                    }

                    if (curMotorbike != null)
                    {
                        curMotorbike.SetActive(false);
                    }

                    curMotorbike = vespaMotorbikeGO;
                    curMotorbike.SetActive(true);
                    PlayerPrefs.SetString("MotorbikeName", "Vespa");
                    // The index set in each case must match the case order in ChooseNextBike and
                    // ChoosePreviousBike.
                    curBikesNum = 1;

                    //set garage block stuff
                    bikeNameGarageLbl.text = "Vespa 125 Primavera";
                    bikePriceGarageLbl.text = "$" + vespaPrice.ToString();
                    bikePowerGarageLbl.text = "30";
                    bikePowerGarageSprite.fillAmount = 0.3f;
                    bikeBrakesGarageLbl.text = "20";
                    bikeBrakesGarageSprite.fillAmount = 0.2f;
                    bikeHandligGarageLbl.text = "60";
                    bikeHandligGarageSprite.fillAmount = 0.6f;
                    break;
                case "SUZUKIDR200S":
                    if (SUZUKIDR200SMotorbikeGO == null)
                    {
                        SUZUKIDR200SMotorbikeGO = Instantiate(SUZUKIDR200SMotorbikePrefab);
                    }

                    if (curMotorbike != null)
                    {
                        curMotorbike.SetActive(false);
                    }

                    curMotorbike = SUZUKIDR200SMotorbikeGO;
                    curMotorbike.SetActive(true);
                    PlayerPrefs.SetString("MotorbikeName", "SUZUKIDR200S");
                    curBikesNum = 2;

                    //set garage block stuff
                    bikeNameGarageLbl.text = "Sisuku DR200S";
                    bikePriceGarageLbl.text = "$" + suzukiDR200SPrice.ToString();
                    bikePowerGarageLbl.text = "45";
                    bikePowerGarageSprite.fillAmount = 0.45f;
                    bikeBrakesGarageLbl.text = "30";
                    bikeBrakesGarageSprite.fillAmount = 0.3f;
                    bikeHandligGarageLbl.text = "60";
                    bikeHandligGarageSprite.fillAmount = 0.6f;
                    break;
                case "BMW1100R":
                    if (BMW1100RMotorbikeGO == null)
                    {
                        BMW1100RMotorbikeGO = Instantiate(BMW1100RMotorbikePrefab);
                    }

                    if (curMotorbike != null)
                    {
                        curMotorbike.SetActive(false);
                    }

                    curMotorbike = BMW1100RMotorbikeGO;
                    curMotorbike.SetActive(true);
                    PlayerPrefs.SetString("MotorbikeName", "BMW1100R");
                    curBikesNum = 3;

                    //set garage block stuff
                    bikeNameGarageLbl.text = "BWM 1100 R";
                    bikePriceGarageLbl.text = "$" + BMW1100RPrice.ToString();
                    bikePowerGarageLbl.text = "55";
                    bikePowerGarageSprite.fillAmount = 0.55f;
                    bikeBrakesGarageLbl.text = "40";
                    bikeBrakesGarageSprite.fillAmount = 0.4f;
                    bikeHandligGarageLbl.text = "65";
                    bikeHandligGarageSprite.fillAmount = 0.65f;
                    break;
                case "YamahaYZF750R":
                    if (yamahaYzf750rMotorbikeGO == null)
                    {
                        yamahaYzf750rMotorbikeGO = Instantiate(yamahaYzf750rMotorbikePrefab);
                    }

                    if (curMotorbike != null)
                    {
                        curMotorbike.SetActive(false);
                    }

                    curMotorbike = yamahaYzf750rMotorbikeGO;
                    curMotorbike.SetActive(true);
                    PlayerPrefs.SetString("MotorbikeName", "YamahaYZF750R");
                    curBikesNum = 4;

                    //set garage block stuff
                    bikeNameGarageLbl.text = "Yahama 750 YZF-R7";
                    bikePriceGarageLbl.text = "$" + yamahaYzf750rPrice.ToString();
                    bikePowerGarageLbl.text = "65";
                    bikePowerGarageSprite.fillAmount = 0.65f;
                    bikeBrakesGarageLbl.text = "60";
                    bikeBrakesGarageSprite.fillAmount = 0.6f;
                    bikeHandligGarageLbl.text = "60";
                    bikeHandligGarageSprite.fillAmount = 0.6f;
                    break;
                case "HarleyDavidsonNR":
                    if (harleyDavidsonNRMotorbikeGO == null)
                    {
                        harleyDavidsonNRMotorbikeGO = Instantiate(harleyDavidsonNRMotorbikePrefab);
                    }

                    if (curMotorbike != null)
                    {
                        curMotorbike.SetActive(false);
                    }

                    curMotorbike = harleyDavidsonNRMotorbikeGO;
                    curMotorbike.SetActive(true);
                    PlayerPrefs.SetString("MotorbikeName", "HarleyDavidsonNR");
                    curBikesNum = 5;

                    //set garage block stuff
                    bikeNameGarageLbl.text = "Harlev Dawibson Night-Rod";
                    bikePriceGarageLbl.text = "$" + harleyDavidsonNRPrice.ToString();
                    bikePowerGarageLbl.text = "75";
                    bikePowerGarageSprite.fillAmount = 0.75f;
                    bikeBrakesGarageLbl.text = "70";
                    bikeBrakesGarageSprite.fillAmount = 0.7f;
                    bikeHandligGarageLbl.text = "55";
                    bikeHandligGarageSprite.fillAmount = 0.55f;
                    break;
                default:
                    if (vespaMotorbikeGO == null)
                    {
                        vespaMotorbikeGO = Instantiate(vespaMotorbikePrefab);
                    }

                    if (curMotorbike != null)
                    {
                        curMotorbike.SetActive(false);
                    }

                    curMotorbike = vespaMotorbikeGO;
                    curMotorbike.SetActive(true);
                    curMotorbike.SetActive(true);
                    PlayerPrefs.SetString("MotorbikeName", "Vespa");

                    //set garage block stuff
                    bikeNameGarageLbl.text = "Vespa 125 Primavera";
                    bikePriceGarageLbl.text = "$" + vespaPrice.ToString();
                    bikePowerGarageLbl.text = "30";
                    bikePowerGarageSprite.fillAmount = 0.3f;
                    bikeBrakesGarageLbl.text = "20";
                    bikeBrakesGarageSprite.fillAmount = 0.2f;
                    bikeHandligGarageLbl.text = "60";
                    bikeHandligGarageSprite.fillAmount = 0.6f;
                    break;
            }
        }
    }

    /// <summary>
    /// Hides the four lock blocks. The first bike has no block, since it is never locked.
    /// </summary>
    private void CloseAllLockIcons()
    {
        NGUITools.SetActive(buySuzukiDR200SBlock_GO, false);
        NGUITools.SetActive(buyBMW1100RBlock_GO, false);
        NGUITools.SetActive(buyYamahaYZF750RBlock_GO, false);
        NGUITools.SetActive(buyHarleyDavidsonNRBlock_GO, false);
    }

    //Unlock Motorbikes function
    public void BuyMotorbike(string bikeName)
    {
        // Each case compares the balance against the bike's price, subtracts the price, marks the
        // bike bought, stores it as the selection, then swaps the lock block for the play button.
        // Example: 9000 stored and the 8500 bike leave 500. The first bike has no case, so its
        // name reaches default and only logs.
        switch (bikeName)
        {
            case "SUZUKIDR200S":
                if (PlayerPrefs.GetInt("TotalMoney") >= suzukiDR200SPrice)
                {
                    int totalMoneyLeft = PlayerPrefs.GetInt("TotalMoney");
                    totalMoneyLeft -= suzukiDR200SPrice;
                    PlayerPrefs.SetInt("TotalMoney", totalMoneyLeft);

                    PlayerPrefs.SetInt("IsSuzukiDR200SAlreadyBought", 1);
                    // Storing the bought bike as the selection makes it the saved bike at once, so
                    // ChooseMotorbikeAtStart loads it on the next return to the main page.
                    PlayerPrefs.SetString("MotorbikeName", "SUZUKIDR200S");

                    NGUITools.SetActive(playBtnFromGarage_GO, true);
                    NGUITools.SetActive(buySuzukiDR200SBlock_GO, false);
                }
                else
                {
                    // The warning starts only when its tween component is not already active and
                    // enabled, so repeated taps do not replay it. Nothing is stored when the money
                    // is short.
                    if (!youNeedMoreMoneyBlock_PT.isActiveAndEnabled)
                    {
                        youNeedMoreMoneyBlock_PT.Play(true);
                    }
                }
                break;
            case "BMW1100R":
                if (PlayerPrefs.GetInt("TotalMoney") >= BMW1100RPrice)
                {
                    int totalMoneyLeft = PlayerPrefs.GetInt("TotalMoney");
                    totalMoneyLeft -= BMW1100RPrice;
                    PlayerPrefs.SetInt("TotalMoney", totalMoneyLeft);

                    PlayerPrefs.SetInt("IsBMW1100RAlreadyBought", 1);
                    PlayerPrefs.SetString("MotorbikeName", "BMW1100R");

                    NGUITools.SetActive(playBtnFromGarage_GO, true);
                    NGUITools.SetActive(buyBMW1100RBlock_GO, false);
                }
                else
                {
                    if (!youNeedMoreMoneyBlock_PT.isActiveAndEnabled)
                    {
                        youNeedMoreMoneyBlock_PT.Play(true);
                    }
                }
                break;
            case "YamahaYZF750R":
                if (PlayerPrefs.GetInt("TotalMoney") >= yamahaYzf750rPrice)
                {
                    int totalMoneyLeft = PlayerPrefs.GetInt("TotalMoney");
                    totalMoneyLeft -= yamahaYzf750rPrice;
                    PlayerPrefs.SetInt("TotalMoney", totalMoneyLeft);

                    PlayerPrefs.SetInt("IsYamahaYZF750RAlreadyBought", 1);
                    PlayerPrefs.SetString("MotorbikeName", "YamahaYZF750R");

                    NGUITools.SetActive(playBtnFromGarage_GO, true);
                    NGUITools.SetActive(buyYamahaYZF750RBlock_GO, false);
                }
                else
                {
                    if (!youNeedMoreMoneyBlock_PT.isActiveAndEnabled)
                    {
                        youNeedMoreMoneyBlock_PT.Play(true);
                    }
                }
                break;
            case "HarleyDavidsonNR":
                if (PlayerPrefs.GetInt("TotalMoney") >= harleyDavidsonNRPrice)
                {
                    int totalMoneyLeft = PlayerPrefs.GetInt("TotalMoney");
                    totalMoneyLeft -= harleyDavidsonNRPrice;
                    PlayerPrefs.SetInt("TotalMoney", totalMoneyLeft);

                    PlayerPrefs.SetInt("IsHarleyDavidsonNRAlreadyBought", 1);
                    PlayerPrefs.SetString("MotorbikeName", "HarleyDavidsonNR");

                    NGUITools.SetActive(playBtnFromGarage_GO, true);
                    NGUITools.SetActive(buyHarleyDavidsonNRBlock_GO, false);
                }
                else
                {
                    if (!youNeedMoreMoneyBlock_PT.isActiveAndEnabled)
                    {
                        youNeedMoreMoneyBlock_PT.Play(true);
                    }
                }
                break;
            default:
                print("oopssss!");
                break;
        }
    }

    //try to connect to Google Play Servicss when in MainMenu
    //and will show achievements after
    private void ConnectToGPServices()
    {
        // Looks the object up by exact name on each call. GameObject.Find returns null when no
        // such object exists, so this throws unless an object named my_GooglePlayServices with
        // that component is in the scene.
        GameObject.Find("my_GooglePlayServices").GetComponent<my_GooglePlayServices>().AutoConnectToGPSFromMMenu();
    }

    private void ShowRateUsPanel()
    {
        // Only shows the panel. HideRateUsPanel is what moves the threshold it was compared
        // against.
        NGUITools.SetActive(rateUsPanel_GO, true);
    }

    public void HideRateUsPanel()
    {
        NGUITools.SetActive(rateUsPanel_GO, false);

        // Pushes the prompt back by a random 3 to 7 starts, because Random.Range with int
        // arguments excludes the upper bound. Example: threshold 6 plus 4 gives 10, so the next
        // prompt appears when the counter reaches 11.
        int nextShowing = PlayerPrefs.GetInt("NextRateUsPopupShowing");
        nextShowing += UnityEngine.Random.Range(3, 8);
        PlayerPrefs.SetInt("NextRateUsPopupShowing", nextShowing);
    }

    //this will be used almost in all levels
    //this will allow us to close rate us panel
    //and go to another level
    public void CloseRateUsPanel()
    {
        // Hides the panel without touching NextRateUsPopupShowing, so the prompt appears again on
        // a later start while the counter still exceeds the old threshold.
        NGUITools.SetActive(rateUsPanel_GO, false);
    }
}
