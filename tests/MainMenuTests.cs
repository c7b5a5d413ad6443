/*
 * Checks how the loader and main menu set up player choices in PlayerPrefs and keep them, how menu
 * pages and the Escape key move between panels, and how the settings, mode, location and unlock
 * buttons change stored values and ticked controls. MainMenuTests covers the first-launch defaults
 * and what survives a quit and restart. MenuJobTests drives panels by sending button names to the
 * MainMenuButtons object and reads private fields of the menu controller by name. Timing checks
 * rely on Run advancing simulated seconds, so pairs such as 0.2 s and 0.4 s bracket when a change
 * must happen.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MainMenuTests : Engine
{
    [Fact]
    public void M2_FirstLaunchSetsDefaultsAndASecondStartKeepsThem()
    {
        // On a first launch the menu writes defaults: 2000 money, one-way mode with its tick
        // shown, the highway location ticked, graphics level 1 shown as the medium toggle, and
        // music and sound at full volume.
        MainMenuUIController ui = MainMenu();
        Assert.Equal(2000, PlayerPrefs.GetInt("TotalMoney"));
        Assert.Equal("OneWayMode", PlayerPrefs.GetString("CurGamenMode"));
        Assert.True(Get<GameObject>(ui, "oneWayModeChooseSprite").activeSelf);
        Assert.True(Get<GameObject>(ui, "highwayLocationChooseSprite").activeSelf);
        Assert.Equal("Vespa", PlayerPrefs.GetString("MotorbikeName"));
        Assert.Equal(1, PlayerPrefs.GetInt("GraphicsSettings"));
        Assert.True(Get<UIToggle>(ui, "mediumVideoSettingsCheckbox").value);
        Assert.False(Get<UIToggle>(ui, "lowVideoSettingsCheckbox").value);
        Assert.Equal(1f, Get<UISlider>(ui, "musicSlider").value);
        Assert.Equal(1f, ui.mainMenuAudioSource.volume);
        Assert.Equal(1f, PlayerPrefs.GetFloat("SoundVolSettings"));
        Assert.Equal("", string.Join("\n", Host.Exceptions.Select(e => e.Message + e.StackTrace.Split((char)10)[0])));

        // Quit, followed by Reset on the same data path and Register, simulates a restart that
        // keeps saved prefs. The second menu start must keep 700 and 0.3 instead of rewriting the
        // 2000 and 1 defaults, and must apply the stored music value to the menu audio source.
        PlayerPrefs.SetInt("TotalMoney", 700);
        PlayerPrefs.SetFloat("MusicSettings", 0.3f);
        Host.Quit();
        Host.Reset(DataPath);
        Scenes.Register();
        ui = MainMenu();
        Assert.Equal(700, PlayerPrefs.GetInt("TotalMoney"));
        Assert.Equal(0.3f, ui.mainMenuAudioSource.volume);
    }
}

public class MenuJobTests : Engine
{
    /// <summary>
    /// Shared by every test in the class. Each test assigns it from MainMenu before calling Shown,
    /// which reads it.
    /// </summary>
    private static MainMenuUIController ui;

    /// <summary>
    /// Reads a private GameObject field of the menu controller by name and reports whether it is
    /// active, so each panel name passed here must match the controller's field name exactly.
    /// </summary>
    private static bool Shown(string panel) { return Get<GameObject>(ui, panel).activeSelf; }

    [Fact]
    public void M1_LoaderShowsTheBikeThenLoadsTheMainMenu()
    {
        // The loader must keep the bike hidden for at least 1.7 s while the loader icon has
        // already turned. It must show the bike by 1.9 s, stay in Loader up to 5.7 s and reach
        // MainMenu by 5.9 s.
        Load("Loader");
        GameObject bike = Get<GameObject>(Find<GameLoaderController>("GameLoader"), "bikeMoveBySound_GO");
        Transform icon = GameObject.Find("LoaderIcon").transform;
        Run(1.7f);
        Assert.False(bike.activeSelf);
        Assert.NotEqual(0f, icon.localEulerAngles.z);
        Run(0.2f);
        Assert.True(bike.activeSelf);
        Run(3.8f);
        Assert.Equal("Loader", Application.loadedLevelName);
        Run(0.2f);
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void M3_PagesOpenAndEscapeGoesBackOrQuits()
    {
        ui = MainMenu();
        Assert.True(Shown("mainMenuPanel"));
        Assert.False(Shown("settingsMenuPanel"));
        // Settings and back each swap which panel is active within 0.2 s.
        Send("MainMenuButtons", "SettingsBtn");
        Run(0.2f);
        Assert.True(Shown("settingsMenuPanel"));
        Assert.False(Shown("mainMenuPanel"));
        Send("MainMenuButtons", "BackBtnToMenu");
        Run(0.2f);
        Assert.True(Shown("mainMenuPanel"));
        // The store panel is not shown 0.2 s after the button but is shown by 0.4 s, so it opens
        // after a delay between those bounds.
        Send("MainMenuButtons", "StoreBtn");
        Run(0.2f);
        Assert.False(Shown("sroreMenuPanel"));
        Run(0.2f);
        Assert.True(Shown("sroreMenuPanel"));
        // Each page opened from the main menu must return to it on Escape without asking to quit.
        // The key is released after 0.1 s so the next iteration does not start with Escape still
        // held.
        foreach (string page in new[] { "LocationBtn", "InfoPageBtn", "ShowPrivacyPolicyPageMenu", "GaragesBtn" })
        {
            Send("MainMenuButtons", page);
            Run(0.2f);
            Assert.False(Shown("mainMenuPanel"));
            Input.SetKey(KeyCode.Escape, true);
            Run(0.1f);
            Input.SetKey(KeyCode.Escape, false);
            Assert.True(Shown("mainMenuPanel"));
            Assert.False(Host.QuitRequested);
        }
        // Once every page is closed, Escape on the main menu asks to quit within one frame, and
        // exactly one interstitial is shown on the way out.
        Assert.True(Shown("infoPagePanel") == false && Shown("garagePanel") == false);
        Input.SetKey(KeyCode.Escape, true);
        Host.Frame();
        Assert.True(Host.QuitRequested);
        Assert.Equal(1, AndroidAdMob.Client.InterstitialsShown);
    }

    [Fact]
    public void M3_EscapeQuitsAtOnceWithoutAnInterstitialAndTheStoreFlagOpensTheStore()
    {
        // With ads unavailable and the store flag set, the menu opens straight on the store panel
        // and resets the flag to 0. Escape then quits without showing an interstitial.
        AndroidAdMob.Client.AdsAvailable = false;
        PlayerPrefs.SetInt("AllowShowStoreScreen", 1);
        ui = MainMenu();
        Assert.True(Shown("sroreMenuPanel"));
        Assert.Equal(0, PlayerPrefs.GetInt("AllowShowStoreScreen"));
        Send("MainMenuButtons", "BackBtnToMenu");
        Run(0.2f);
        Input.SetKey(KeyCode.Escape, true);
        Host.Frame();
        Assert.True(Host.QuitRequested);
        Assert.Equal(0, AndroidAdMob.Client.InterstitialsShown);
    }

    [Fact]
    public void M4_GraphicsAndSoundSettings()
    {
        ui = MainMenu();
        // Each graphics button stores its level (2 for high, 0 for low), applies it as the quality
        // level and ticks only the matching toggle. The sun lens flare option is shown for high
        // and hidden for low.
        Send("MainMenuButtons", "SetHighGraphicsSettings");
        Assert.Equal(2, PlayerPrefs.GetInt("GraphicsSettings"));
        Assert.Equal(2, Host.QualityLevel);
        Assert.True(Get<UIToggle>(ui, "highVideoSettingsCheckbox").value);
        Assert.False(Get<UIToggle>(ui, "mediumVideoSettingsCheckbox").value);
        Assert.True(Shown("showSunLensFlareGO"));
        // The lens-flare button flips the stored value on each press: first to 1, then back to 0.
        Send("MainMenuButtons", "SetSunLensFlareSettings");
        Assert.Equal(1, PlayerPrefs.GetInt("ShowSunLensFlare"));
        Assert.True(Get<UIToggle>(ui, "showSunLensFlareCheckbox").value);
        Send("MainMenuButtons", "SetSunLensFlareSettings");
        Assert.Equal(0, PlayerPrefs.GetInt("ShowSunLensFlare"));
        Send("MainMenuButtons", "SetLowGraphicsSettings");
        Assert.Equal(0, Host.QualityLevel);
        Assert.True(Get<UIToggle>(ui, "lowVideoSettingsCheckbox").value);
        Assert.False(Shown("showSunLensFlareGO"));

        // Button scripts are added to the two slider objects and given a frame to start before the
        // values change. Each slider message then stores its value and applies it: music 0.4 goes
        // to the object named AudioSource, and sound 0.25 goes to the listener and to the menu
        // controller's source.
        UISlider music = Get<UISlider>(ui, "musicSlider"), sound = Get<UISlider>(ui, "soundSlider");
        Scenes.Add<MainMenuBtnsScript>(music.gameObject);
        Scenes.Add<MainMenuBtnsScript>(sound.gameObject);
        Host.Frame();
        music.value = 0.4f;
        Host.SendMessage(music.gameObject, "AudioSlider");
        sound.value = 0.25f;
        Host.SendMessage(sound.gameObject, "SoundSlider");
        Assert.Equal(0.4f, PlayerPrefs.GetFloat("MusicSettings"));
        Assert.Equal(0.4f, Find<AudioSource>("AudioSource").volume);
        Assert.Equal(0.25f, PlayerPrefs.GetFloat("SoundVolSettings"));
        Assert.Equal(0.25f, AudioListener.volume);
        Assert.Equal(0.25f, Find<AudioSource>("MainMenuController").volume);
    }

    [Fact]
    public void M5_ModesAreTickedOneAtATimeAndLockedLocationsAreNotChosen()
    {
        ui = MainMenu();
        string[] modes = { "OneWayMode", "TwoWayMode", "PolicePursuitMode", "TimeTrialMode" };
        string[] ticks = { "oneWayModeChooseSprite", "twoWayModeChooseSprite", "policePursuitModeChooseSprite", "timeTrialModeChooseSprite" };
        // Each choice stores its mode name and leaves only its own tick active; for example, at i
        // = 2 only policePursuitModeChooseSprite is shown.
        for (int i = 0; i < 4; i++)
        {
            Send("MainMenuButtons", "Choose" + modes[i]);
            Assert.Equal(modes[i], PlayerPrefs.GetString("CurGamenMode"));
            for (int j = 0; j < 4; j++) Assert.Equal(i == j, Shown(ticks[j]));
        }
        // Choosing the city while IsCityUnlocked is unset keeps Highway stored and the city tick
        // hidden. After the flag is set to 1, the same button stores City and moves the tick from
        // highway to city.
        Send("MainMenuButtons", "ChooseCityModeBtn");
        Assert.Equal("Highway", PlayerPrefs.GetString("CurLocationMode"));
        Assert.False(Shown("cityLocationChooseSprite"));
        PlayerPrefs.SetInt("IsCityUnlocked", 1);
        Send("MainMenuButtons", "ChooseCityModeBtn");
        Assert.Equal("City", PlayerPrefs.GetString("CurLocationMode"));
        Assert.True(Shown("cityLocationChooseSprite"));
        Assert.False(Shown("highwayLocationChooseSprite"));
    }

    [Fact]
    public void M6_LocationsUnlockOnceForTheirPrice()
    {
        ui = MainMenu();
        // 9999 is not enough to unlock the desert, so neither the flag nor the money changes. With
        // 22000, two presses charge only once: 22000 − 10000 leaves 12000, which the city unlock
        // then takes down to 0.
        PlayerPrefs.SetInt("IsDesertUnlocked", 0);
        PlayerPrefs.SetInt("TotalMoney", 9999);
        Send("MainMenuButtons", "UnlockDesertMode");
        Assert.Equal(0, PlayerPrefs.GetInt("IsDesertUnlocked"));
        Assert.Equal(9999, PlayerPrefs.GetInt("TotalMoney"));
        PlayerPrefs.SetInt("TotalMoney", 22000);
        Send("MainMenuButtons", "UnlockDesertMode");
        Send("MainMenuButtons", "UnlockDesertMode");
        Assert.Equal(1, PlayerPrefs.GetInt("IsDesertUnlocked"));
        Assert.Equal(12000, PlayerPrefs.GetInt("TotalMoney"));
        Send("MainMenuButtons", "UnlockCityMode");
        Assert.Equal(1, PlayerPrefs.GetInt("IsCityUnlocked"));
        Assert.Equal(0, PlayerPrefs.GetInt("TotalMoney"));

        // With the city locked again, the location page shows the unlocked desert icon, the locked
        // city icon and no desert unlock button. The city unlock button is enabled at 45000 and,
        // after one frame, disabled at 44999.
        PlayerPrefs.SetInt("IsCityUnlocked", 0);
        PlayerPrefs.SetInt("TotalMoney", 45000);
        UnlockLevelsController unlock = Find<UnlockLevelsController>("UnlockLevels");
        Send("MainMenuButtons", "LocationBtn");
        Host.Frame();
        Assert.Equal("DesertIcon_130", Get<UIButton>(unlock, "desertModeBtn").transform.GetChild(0).GetComponent<UISprite>().spriteName);
        Assert.Equal("CityIcon_130_Locked", Get<UIButton>(unlock, "cityModeBtn").transform.GetChild(0).GetComponent<UISprite>().spriteName);
        Assert.False(Get<UIButton>(unlock, "unlockDesertModeBtn").gameObject.activeSelf);
        Assert.True(Get<UIButton>(unlock, "unlockCityModeBtn").isEnabled);
        PlayerPrefs.SetInt("TotalMoney", 44999);
        Host.Frame();
        Assert.False(Get<UIButton>(unlock, "unlockCityModeBtn").isEnabled);
    }
}
