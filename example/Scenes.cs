// The host's part: the three scenes the code loads by name, built in code from the game's own classes.
// Art is not written: a reference a scene leaves unset gets a blank placeholder object of its type.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// Every object made by Obj or Prefab while the current scene is built, including placeholders;
    /// Finish walks it and Placeholder searches it for scripts to reuse.
    /// </summary>
    private static readonly List<GameObject> made = new List<GameObject>();

    public static void Register()
    {
        Host.RegisterScene("Loader", () => Build(Loader));
        Host.RegisterScene("MainMenu", () => Build(MainMenu));
        Host.RegisterScene("Game", () => Build(Game));
    }

    /// <summary>Builds a scene, then fills only what that scene left unset.</summary>
    private static void Build(Action scene)
    {
        // Cleared at each build, so placeholders can only reuse scripts from the scene being
        // built.
        made.Clear();
        // The scene sets its explicit references first; Finish then fills only the fields still
        // unset, so nothing set here is overwritten.
        scene();
        Finish();
    }

    private static void Loader()
    {
        GameObject loader = Obj("GameLoader");
        // BikeMoveBySound is an inactive child of the loader, handed to GameLoaderController by
        // field name.
        Set(Add<GameLoaderController>(loader), "bikeMoveBySound_GO", Obj("BikeMoveBySound", loader, false));
        Add<LoaderRotation>(Obj("LoaderIcon"));
    }

    private static void MainMenu()
    {
        Add<AdMobController>(Obj("_AdMobController"));
        GameObject music = Obj("AudioSource");
        Add<AudioSource>(music);
        GameObject controller = Obj("MainMenuController");
        Add<AudioSource>(controller);
        var ui = Add<MainMenuUIController>(controller);
        // The menu music plays from its own object, separate from the AudioSource on the
        // controller itself.
        Set(ui, "mainMenuAudioSource", music.GetComponent<AudioSource>());
        Set(ui, "rateUsPanel_GO", Obj("RateUsPanel", controller, false));
        GameObject preloader = Obj("PreloaderPanel", controller, false);
        Add<AsyncLevelLoader>(preloader);
        Set(ui, "preloaderPanel", preloader);
        // Field names are built from the bike names: "vespa" fills vespaMotorbikePrefab. These are
        // plain prefabs, not built through Bike, so they carry no PlayerControls.
        foreach (string bike in new[] { "vespa", "yamahaYzf750r", "harleyDavidsonNR", "BMW1100R", "SUZUKIDR200S" })
            Set(ui, bike + "MotorbikePrefab", Prefab(bike));
        Add<MainMenuBtnsScript>(Obj("MainMenuButtons"));
        var unlock = Add<UnlockLevelsController>(Obj("UnlockLevels"));
        Set(unlock, "desertModeBtn", IconButton("DesertModeBtn"));
        Set(unlock, "cityModeBtn", IconButton("CityModeBtn"));
        var billing = Add<BillingLoader>(Obj("BillingLoader"));
        // Set hands back the prefab it stored, so the component is added to the very object the
        // loader holds.
        Add<BillingControler>(Set(billing, "billingControllerPref", Prefab("BillingController")));
        Add<my_GooglePlayServices>(Set(billing, "GPSControllerPref", Prefab("GPServicesController")));
        Set(billing, "imageAdsManager", Prefab("ImageAdsManager"));
        Set(billing, "videoAdsManager", Prefab("VideoAdsManager"));
        Add<CheckForSavedPlayerData>(Obj("CheckForSavedPlayerData"));
        Add<TimeTrackingAnalytics>(Obj("TimeTrackingAnalytics"));
        Add<OneSignalInit>(Obj("OneSignalInit"));
        Add<InternetConnection>(Obj("InternetConnection"));
    }

    private static void Game()
    {
        GameObject loader = Obj("LevelLoader");
        var level = Add<LevelLoader>(loader);
        foreach (string place in new[] { "Highway", "Desert", "City" })
        {
            GameObject road = Prefab("RoadStraight" + place + "_Start");
            road.tag = "Road";
            Obj("TargetDirection", road);
            GameObject tunnel = Obj("TonnelTrigger", road);
            Set(Add<TonnelTriggerController>(tunnel), "revervZone", Add<AudioReverbZone>(tunnel));
            // Each place fills its own pair of LevelLoader fields: "Desert" fills
            // roadStraightDesert_Start and worldManagerDesert.
            Set(level, "roadStraight" + place + "_Start", road);
            GameObject world = Prefab("WorldManager" + place);
            world.tag = "GameManager";
            Add<WorldManager>(world);
            Set(level, "worldManager" + place, world);
        }
        GameObject trial = Prefab("TimeTrialController");
        Add<TimeTrialController>(trial);
        Set(trial.GetComponent<TimeTrialController>(), "destinationPointPrefab", Prefab("DestinationPoint"));
        foreach (string label in new[] { "addedNextIntervalTimeLabel_R", "addedCheckPointBonusScoreLabel_L" })
            Add<UILabel>(Set(trial.GetComponent<TimeTrialController>(), label, Prefab(label)));
        // Get reads a non-public field and returns the list already there, so the clip is appended
        // to it rather than replacing it.
        Get<List<AudioClip>>(trial.GetComponent<TimeTrialController>(), "winBgMusicList").Add(new AudioClip { name = "WinMusic" });
        Set(level, "timeTrialController_GO", trial);
        Set(level, "vespaMotorbikePrefab", Bike("Vespa"));
        Set(level, "SUZUKI_DR200SMotorbikePrefab", Bike("SUZUKIDR200S"));
        Set(level, "BMW1100SMotorbikePrefab", Bike("BMW1100R"));
        Set(level, "yamahaYzf750rMotorbikePrefab", Bike("YamahaYZF750R"));
        Set(level, "harleyDavidsonNRMotorbikePrefab", Bike("HarleyDavidsonNR"));

        GameObject gui = Obj("GUI_CONTROLLER");
        var gameUI = Add<GameUIController>(gui);
        Add<PolicePursuitMenuController>(gui);
        GameObject gameOver = Obj("GameOverMenu", gui, false);
        Add<AudioSource>(gameOver);
        // gameOverMenuController, gameOverMenuBG, bgMusicSource and bgPauseMusic are assigned
        // directly; the other references go through Set by field name.
        gameUI.gameOverMenuController = Add<GameOverMenu>(gameOver);
        Add<CheckNewChallenges>(gameOver);
        Set(gameUI, "gameOverMenu", gameOver);
        Add<GameOverInterstitial>(gameOver);
        GameObject gameOverBG = Obj("GameOverMenuBG", gameOver);
        Add<TweenColor>(gameOverBG);
        gameUI.gameOverMenuBG = Add<UISprite>(gameOverBG);
        GameObject pause = Obj("PauseMenu", gui, false);
        Set(gameUI, "pauseMenu", pause);
        Set(gameUI, "goToMainMenuPopup_GO", Obj("GoToMainMenuPopup", gui, false));
        Set(gameUI, "preloaderPanel", Obj("PreloaderPanel", gui, false));
        foreach (string broken in new[] { "brokenScreenTexture1", "brokenScreenTexture2", "brokenScreenTexture3" })
            Set(gameUI, broken, Obj(broken, gui, false));
        Set(gameUI, "brakesDriftDangeurIcon", Obj("BrakesDriftDangerIcon", gui, false));
        Add<GUIManagerUGUI>(Obj("GUIManager"));
        GameObject tutorial = Obj("TutorialPanel", gui);
        var tutorials = Add<GameTutorialsController>(tutorial);
        Set(tutorials, "ignoreBtn", Add<UIButton>(Obj("IgnoreButton", tutorial)));
        Set(tutorials, "dontShowBtn", Add<UIButton>(Obj("DontShowButton", tutorial)));
        Set(tutorials, "bgTC", Add<TweenColor>(tutorial));
        Set(tutorials, "checkSprite", Obj("CheckSprite", tutorial, false));
        GameObject music = Obj("BgMusic");
        var bgMusic = Add<BgMusicController>(music);
        gameUI.bgMusicSource = Set(bgMusic, "myAudioSource", Add<AudioSource>(music));
        // The pause music lives under the inactive pause menu, and the same source is held by both
        // BgMusicController and GameUIController.
        gameUI.bgPauseMusic = Set(bgMusic, "pauseAudioSource", Add<AudioSource>(Obj("PauseMusic", pause)));

        GameObject pool = Obj("PoolManager");
        pool.tag = "PoolManager";
        var pooling = Add<CarPoolManager>(pool);
        // GameOverMenu's poolManager field gets the pool's GameObject, not the CarPoolManager
        // component.
        Set(gameUI.gameOverMenuController, "poolManager", pool);
        // One police car: any police car that leaves the road ends the pursuit, and no contact returns cars to the pool.
        foreach (string car in new[] { "Car_Sedan", "Car_Truck", "Car_Police" })
            pooling.obstacles.Add(new poolCarObstacle { carPrefab = Car(car), poolAmount = car == "Car_Police" ? 1 : 3 });

        // The three input buttons share one script and differ only in buttonName.
        Add<InputsControllers>(Obj("AccelButton")).buttonName = InputsControllers.ButtonName.accelBtn;
        Add<InputsControllers>(Obj("BrakeButton")).buttonName = InputsControllers.ButtonName.deccBtn;
        Add<InputsControllers>(Obj("HornButton")).buttonName = InputsControllers.ButtonName.signalBeepBtn;
        GameObject rearUp = Obj("RearUpButton");
        Add<RearUpBtn>(rearUp);
        Set(level, "rearUpBtn_GO", rearUp);
        Add<GameUIBtnsScript>(Obj("GameButtons"));
        Add<GameUIBtnsScript>(Obj("StartButton"));
    }

    /// <summary>A bike: the "Player" with its camera, traffic generator and deactivators riding along.</summary>
    private static GameObject Bike(string name)
    {
        GameObject bike = Prefab(name);
        bike.tag = "Player";
        // The bike's collider is later handed to CheckDeathReservCollider as the player's
        // collider.
        var bikeCollider = Add<Collider>(bike);
        Add<Rigidbody>(bike);
        var controls = Add<PlayerControls>(bike);
        Add<PlayerScoreUGUI>(bike);
        Add<PlayerPoweUpsUGUI>(bike);
        Add<SoudController>(bike);
        GameObject bikeAndCamera = Obj("BikeAndCamera", bike);
        GameObject skin = Obj("BikeSkin", bikeAndCamera);
        Set(controls, "bikeAndCam_T", bikeAndCamera.transform);
        Set(controls, "bikeT", skin.transform);
        GameObject camera = Obj("GameCamera", bikeAndCamera);
        camera.tag = "MainCamera";
        Add<Camera>(camera);
        // The camera carries a collider that starts disabled.
        Add<Collider>(camera).enabled = false;
        controls.CameraObject = camera;
        GameObject steer = Obj("SteerWheel", bike);
        Add<Renderer>(steer);
        controls.steerWheelT = steer.transform;
        var death = Add<CheckDeathReservCollider>(Obj("DeathReservCollider", bike));
        Set(death, "gameCamera", camera);
        Set(death, "playerCollider", bikeCollider);
        GameObject generator = Obj("CarObstaclesGenerator", bike);
        var traffic = Add<CarObstaclesGenerator>(generator);
        // The generator and every car take the same four lane values from Lanes.
        traffic.trafficLanes.AddRange(Lanes);
        Add<CarObstaclesDeactivator>(Obj("CarObstaclesDeactivator", bike));
        // Both deactivators are the same script; only the rear one has isItRearDeactivator set.
        Add<CarObstaclesDeactivator>(Obj("RearCarObstaclesDeactivator", bike)).isItRearDeactivator = true;
        var overtake = Add<MultiplierScoreTrigger>(Obj("CloseOvertakeTrigger", bike));
        Set(overtake, "playerControls", controls);
        Set(overtake, "playerScore", bike.GetComponent<PlayerScoreUGUI>());
        Add<UILabel>(Set(overtake, "closeOvertakeAddScoreLabel_L", Prefab("CloseOvertakeAddScoreLabel_L")));
        Add<UILabel>(Set(overtake, "closeOvertakeAddScoreLabel_R", Prefab("CloseOvertakeAddScoreLabel_R")));
        // One trigger child per TriggerType value, each named after its value and linked to the
        // bike's PlayerControls.
        foreach (SidesTrigers.TriggerType side in Enum.GetValues(typeof(SidesTrigers.TriggerType)))
        {
            var trigger = Add<SidesTrigers>(Obj(side.ToString(), bike));
            trigger.triggerType = side;
            Set(trigger, "playerControls", controls);
        }
        // The name must be a key of Engines, so these spellings differ from the main menu's prefab
        // names ("YamahaYZF750R" here, "yamahaYzf750r" there). m_Topspeed goes through Set by
        // name, powerRange is assigned directly.
        Set(controls, "m_Topspeed", Engines[name].topSpeed);
        controls.powerRange = Engines[name].powerRange;
        return bike;
    }

    /// <summary>
    /// Each bike's top speed and pull, rising with its power in the garage: at full throttle every one passes
    /// 100 on the speedometer and reaches the time trial's first checkpoint within its own allowance.
    /// </summary>
    private static readonly Dictionary<string, (float topSpeed, float powerRange)> Engines = new Dictionary<string, (float, float)>
    {
        { "Vespa", (85f, 0.05f) }, { "SUZUKIDR200S", (95f, 0.06f) }, { "BMW1100R", (105f, 0.075f) },
        { "YamahaYZF750R", (130f, 0.09f) }, { "HarleyDavidsonNR", (135f, 0.1f) },
    };

    /// <summary>
    /// Four lane values, 4 apart and symmetric around zero.
    /// </summary>
    private static readonly float[] Lanes = { -6f, -2f, 2f, 6f };

    private static GameObject Car(string name)
    {
        GameObject car = Prefab(name);
        car.tag = "Car";
        car.layer = 20;
        Add<Collider>(car);
        Add<Rigidbody>(car);
        Obj("FastShadow", car);
        // The police car gets the police movement and a PoliceCarController wired to that
        // movement; every other car gets the plain movement.
        if (name == "Car_Police")
        {
            var police = Add<CarsObstaclesMovementPolice>(car);
            police.trafficLanes.AddRange(Lanes);
            Set(Add<PoliceCarController>(car), "carsObstaclesMovement", police);
        }
        else Add<CarsObstaclesMovement>(car).trafficLanes.AddRange(Lanes);
        return car;
    }

    private static UIButton IconButton(string name)
    {
        // Returns the UIButton on an object that also has a scale script and an "Icon" child with
        // a sprite.
        GameObject button = Obj(name);
        Add<UIButtonScale>(button);
        Add<UISprite>(Obj("Icon", button));
        return Add<UIButton>(button);
    }

    public static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        // Parenting happens before deactivation; an object made inactive here also stays in made,
        // so Finish fills its scripts too.
        if (parent != null) go.transform.parent = parent.transform;
        if (!active) go.SetActive(false);
        made.Add(go);
        return go;
    }

    private static T Get<T>(object target, string field)
    {
        // Looks only for non-public instance fields reachable from the object's runtime type.
        return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
    }

    private static GameObject Prefab(string name)
    {
        // Registered in made just as Obj does, so Finish fills the prefab's scripts as well.
        GameObject go = Host.Prefab(name);
        made.Add(go);
        return go;
    }

    public static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

    /// <summary>Sets a serialized field, as the scene file does; hands the value back.</summary>
    public static TValue Set<TValue>(object target, string field, TValue value)
    {
        FieldInfo f = null;
        // GetField does not return private fields declared on a base type, so the search climbs
        // the type chain until the field is found.
        for (Type t = target.GetType(); f == null && t != null; t = t.BaseType)
            f = t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        // A field name that matches nothing throws at once, naming the type and the field.
        if (f == null) throw new ArgumentException(target.GetType().Name + " has no field " + field);
        f.SetValue(target, value);
        return value;
    }

    /// <summary>Fills what the scene left unset: game scripts from the scene, the rest with blank placeholders.</summary>
    private static void Finish()
    {
        // Indexed against the live count because Placeholder appends new objects to made during
        // the loop; those placeholders are then visited as well, and their own unset fields are
        // filled in turn.
        for (int i = 0; i < made.Count; i++)
        {
            GameObject go = made[i];
            // A field counts as unset when its value is not a UnityEngine.Object; only fields
            // picked by SerializedFields are considered.
            foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
                foreach (FieldInfo f in SerializedFields(script.GetType()))
                    if (f.GetValue(script) as UnityEngine.Object == null) f.SetValue(script, Placeholder(script, f));
        }
    }

    private static object Placeholder(MonoBehaviour owner, FieldInfo field)
    {
        Type type = field.FieldType;
        // A GameObject or Transform field gets a new child of the owner named after the field.
        if (type == typeof(GameObject)) return Obj(field.Name, owner.gameObject);
        if (type == typeof(Transform)) return Obj(field.Name, owner.gameObject).transform;
        // A non-component Object type is created through its constructor, private ones included;
        // an abstract one stays null.
        if (!typeof(Component).IsAssignableFrom(type))
            return type.IsAbstract ? null : Activator.CreateInstance(type, true);
        // A game script is reused where one exists: first found depth-first from the owner's root
        // object, then on any object made for this scene.
        if (IsGameScript(type))
        {
            Component found = Found(owner.transform.root.gameObject, type) ?? made.Select(g => g.GetComponent(type)).FirstOrDefault(c => c != null);
            if (found != null) return found;
        }
        // Otherwise a new child named after the field carries a fresh component; UIPlayTween
        // placeholders are added disabled.
        Component c = Obj(field.Name, owner.gameObject).AddComponent(type);
        if (c is UIPlayTween tween) tween.enabled = false;
        return c;
    }

    private static Component Found(GameObject root, Type type)
    {
        // Depth-first from the given object: the object itself first, then each child's subtree in
        // order; the first match wins.
        Component c = root.GetComponent(type);
        if (c != null) return c;
        for (int i = 0; i < root.transform.childCount; i++)
            if ((c = Found(root.transform.GetChild(i).gameObject, type)) != null) return c;
        return null;
    }

    private static bool IsGameScript(Type type)
    {
        // Counts as a game script only when it is a MonoBehaviour from the assembly holding
        // PlayerControls and its name begins with neither "UI" nor "Tween"; other types always get
        // a fresh placeholder.
        return typeof(MonoBehaviour).IsAssignableFrom(type) && type.Assembly == typeof(PlayerControls).Assembly
            && !type.Name.StartsWith("UI") && !type.Name.StartsWith("Tween");
    }

    private static IEnumerable<FieldInfo> SerializedFields(Type type)
    {
        // Climbs from the type up to, but not including, MonoBehaviour; DeclaredOnly yields each
        // field once, and only fields of an Object type that are public or marked SerializeField
        // are kept.
        for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType) && (f.IsPublic || f.IsDefined(typeof(SerializeField))))
                    yield return f;
    }
}
