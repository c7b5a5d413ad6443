/*
 * Drives the Game scene through the Engine test base: it builds levels from the stored mode,
 * location and bike choices, presses on-screen buttons by name, advances simulated time with Run
 * and checks the player, the UI, the audio and the traffic pool. Accelerate holds the accelerator
 * down and leaves it held, so any test that wants to coast or brake must send the release itself,
 * as the braking step does. Several tests end by joining each recorded exception message with its
 * first stack line and comparing the result to an empty string, so a failure prints them all.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : Engine
{
    /// <summary>
    /// Holds the accelerator for the given seconds of simulated time and never releases it. A
    /// second call only extends the hold, so the 2 s and 20 s calls in the speed test add up to 22
    /// s of pushing.
    /// </summary>
    private static void Accelerate(float seconds)
    {
        Send("AccelButton", "OnPress", true);
        Run(seconds);
    }

    [Fact]
    public void G1_LevelBuildsRoadWorldAndTheChosenBike()
    {
        // Starts a time-trial run on the chosen bike. For this combination the checks expect the
        // highway world, a time-trial controller and no rear-up button.
        PlayerControls player = Game("TimeTrialMode", "HarleyDavidsonNR");
        Assert.Equal("Player", player.name);
        Assert.NotNull(GameObject.FindGameObjectWithTag("Road"));
        Assert.NotNull(GameObject.Find("WorldManagerHighway").GetComponent<WorldManager>());
        Assert.NotNull(Find<TimeTrialController>("TimeTrialController"));
        Assert.Null(GameObject.Find("RearUpButton"));
        Assert.Equal(PlayerControls.GameState.Playing, player.CurrentGameState);
        Assert.Equal("", string.Join("\n", Host.Exceptions.Select(e => e.Message + e.StackTrace.Split((char)10)[0])));

        // Changing the stored location, mode and bike and then reloading Game must rebuild the
        // level from the new choices: a desert world manager, no time-trial controller and a
        // rear-up button. The mode key is spelled CurGamenMode wherever it is used.
        PlayerPrefs.SetString("CurLocationMode", "Desert");
        PlayerPrefs.SetString("CurGamenMode", "OneWayMode");
        PlayerPrefs.SetString("MotorbikeName", "BMW1100R");
        Load("Game");
        Assert.NotNull(GameObject.Find("WorldManagerDesert"));
        Assert.Null(GameObject.Find("TimeTrialController"));
        Assert.NotNull(GameObject.Find("RearUpButton"));

        // StartGame must leave the menu up for at least 1.9 s and switch to Game by 2.4 s, so the
        // scene change falls inside that window.
        MainMenu();
        Send("MainMenuButtons", "StartGame");
        Run(1.9f);
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Run(0.5f);
        Assert.Equal("Game", Application.loadedLevelName);
    }

    [Fact]
    public void G2_G3_AcceleratorRaisesSpeedToTheCapAndBrakingLowersItToMinimum()
    {
        PlayerControls player = Game();
        GameUIController ui = Find<GameUIController>("GUI_CONTROLLER");
        float start = player.speed;
        Accelerate(2f);
        Assert.True(player.speed > start);
        Assert.True(float.Parse(ui.speedLbl.text) > 0);
        Assert.True(player.GetComponent<SoudController>() != null && player.GetComponent<AudioSource>().volume == 1f);
        Assert.True(Find<AudioSource>("BgMusic").isPlaying);
        // After 22 s held in total, the speed must be within 95 % of MaxSpeed and may exceed it
        // only by the 1.0001 rounding margin, so acceleration stops at the cap.
        Accelerate(20f);
        Assert.InRange(player.speed, player.MaxSpeed * 0.95f, player.MaxSpeed * 1.0001f);
        Assert.True(player.Distance > 100f);
        Assert.True(float.Parse(ui.DistanceUILbl.text) > 0.1f);
        // The accelerator is released first, because otherwise the hold from Accelerate would
        // still be active while braking. Sixteen seconds of braking must bring the speed to
        // minSpeed within 1 %, not to zero.
        Send("AccelButton", "OnPress", false);
        Send("BrakeButton", "OnPress", true);
        Run(16f);
        Assert.InRange(player.speed, player.minSpeed * 0.99f, player.minSpeed * 1.01f);
        Send("BrakeButton", "OnPress", false);

        // The horn sound plays only while its button is held. The tunnel trigger turns the
        // front-light projector on when the player's collider enters and off when it leaves.
        Send("HornButton", "OnPress", true);
        Assert.True(Get<AudioSource>(player, "signalBeepSound").isPlaying);
        Send("HornButton", "OnPress", false);
        Assert.False(Get<AudioSource>(player, "signalBeepSound").isPlaying);
        Send("TonnelTrigger", "OnTriggerEnter", player.GetComponent<Collider>());
        Assert.True(Get<Projector>(player, "frontLight").enabled);
        Send("TonnelTrigger", "OnTriggerExit", player.GetComponent<Collider>());
        Assert.False(Get<Projector>(player, "frontLight").enabled);
        // A second sound controller in Simple style is wired by hand to the player with a fresh
        // clip, and then the bike accelerates and dies. The test passes only if no exception is
        // recorded through all of it.
        var simple = Scenes.Add<SoudController>(Scenes.Obj("SimpleEngineSound"));
        simple.engineSoundStyle = SoudController.EngineAudioOptions.Simple;
        Scenes.Set(simple, "m_CarController", player);
        Scenes.Set(simple, "highAccelClip", new AudioClip());
        Accelerate(0.5f);
        player.Die();
        Run(0.1f);
        Assert.Equal("", string.Join("\n", Host.Exceptions.Select(e => e.Message + e.StackTrace.Split((char)10)[0])));

        // With MusicSettings at 0.5 the background music plays at that volume. With
        // SoundVolSettings at 0.04 the reloaded level has no BgMusic object at all.
        PlayerPrefs.SetFloat("MusicSettings", 0.5f);
        Load("Game");
        Assert.Equal(0.5f, Find<AudioSource>("BgMusic").volume);
        PlayerPrefs.SetFloat("SoundVolSettings", 0.04f);
        Load("Game");
        Assert.Null(GameObject.Find("BgMusic"));
    }

    [Fact]
    public void G4_TrafficTakesPooledCarsIntoLanesOnlyAboveMinimumSpeed()
    {
        // Police-pursuit mode fills the pool with seven cars, and the last obstacle entry uses the
        // police car prefab.
        PlayerControls player = Game("PolicePursuitMode");
        CarPoolManager pool = Find<CarPoolManager>("PoolManager");
        Assert.Equal(7, pool.carList.Count);
        Assert.Equal("Car_Police", pool.obstacles.Last().carPrefab.name);
        // One second without accelerating activates no pooled car. Only after the bike speeds up
        // does a car appear, placed in one of the four lanes at x −6, −2, 2 or 6.
        Run(1f);
        Assert.DoesNotContain(pool.carList, c => c.activeSelf);
        Accelerate(1f);
        GameObject car = pool.carList.First(c => c.activeSelf);
        Assert.Contains(car.transform.position.x, new[] { -6f, -2f, 2f, 6f });
        // Entering the deactivator trigger must send the car back to the pool by deactivating it.
        Host.SendMessage(GameObject.Find("CarObstaclesDeactivator"), "OnTriggerEnter", car.GetComponent<Collider>());
        Assert.False(car.activeSelf);
        Assert.Equal("", string.Join("\n", Host.Exceptions.Select(e => e.Message + e.StackTrace.Split((char)10)[0])));
    }
}
