/*
 * Drives whole play sessions through the Engine base class and checks what the game records. Each
 * test starts a game, presses buttons or sends collision and trigger messages to objects by name,
 * and advances time with Run. It then checks player state, PlayerPrefs keys, UI labels, the
 * GooglePlayManager and AndroidAdMob.Client singletons, and the exceptions the host collected.
 * Fast, Car and Crash are shared helpers. Fast holds the accelerator on one bike for four seconds,
 * Car activates the first pooled car, and Crash delivers that car as a collision to the player.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests : Engine
{
    /// <summary>The fastest bike at full throttle, past 100 on the speedometer.</summary>
    private static PlayerControls Fast(string mode = "OneWayMode")
    {
        PlayerControls player = Game(mode, "HarleyDavidsonNR");
        Send("AccelButton", "OnPress", true);
        // The first test expects four seconds of held throttle to reach at least 100 on
        // curSpeedMetric, so shortening this breaks callers that depend on that speed.
        Run(4f);
        return player;
    }

    private static GameObject Car()
    {
        // Every call returns carList[0], so repeated crashes in one test reuse the same pooled
        // car.
        GameObject car = Find<CarPoolManager>("PoolManager").carList[0];
        car.SetActive(true);
        return car;
    }

    private static void Crash(PlayerControls player)
    {
        // The collision goes to the object of the death-check collider, not the player root. The
        // outcome depends on the player's speed: after Fast it kills the player, while at starting
        // speed G6 only sees a touch.
        Host.SendMessage(player.checkDeathReservCollider.gameObject, "OnCollisionEnter", new Collision(Car().GetComponent<Collider>()));
    }

    [Fact]
    public void G5_G6_CloseOvertakeScoresAndACrashOpensTheGameOverMenu()
    {
        PlayerControls player = Fast();
        Assert.True(player.curSpeedMetric >= 100f);
        PlayerScoreUGUI score = player.GetComponent<PlayerScoreUGUI>();
        // At the speed Fast reaches, the score multiplier is expected to be 2.
        Assert.Equal(2, score.Multiplier_k);
        int before = score.playerScore();
        Send("CloseOvertakeTrigger", "OnTriggerEnter", Car().GetComponent<Collider>());
        Assert.Equal(1, PlayerPrefs.GetInt("CloseOvertakes"));
        // The 100 to 110 window accepts a bonus of 100 plus small extra gains rather than one
        // exact value.
        Assert.InRange(score.playerScore() - before, 100, 110);
        // Forcing Distance to 1200 puts the run past 1000 metres, which the RUN_1000_METERS
        // challenge flag checked after the crash relies on.
        Scenes.Set(score, "Distance", 1200f);

        Crash(player);
        Assert.Equal(PlayerControls.GameState.Dead, player.CurrentGameState);
        GameUIController ui = Find<GameUIController>("GUI_CONTROLLER");
        Run(1.6f);
        // The menu must still be absent 1.6 seconds after death and present after 3.6 seconds in
        // total, which fixes its delay between those times.
        Assert.Null(GameObject.Find("GameOverMenu"));
        Run(2f);
        GameOverMenu menu = Find<GameOverMenu>("GameOverMenu");
        int saved = PlayerPrefs.GetInt("BestScore_OneWay");
        Assert.True(saved > 100);
        Assert.Equal(saved.ToString(), Text(menu, "scoreLbl"));
        Assert.Equal("1", Text(menu, "closeOvertakesLbl"));
        Assert.Equal(saved, GooglePlayManager.Instance.BestScores["leaderboard_best_score_one_way_traffic"]);
        Assert.Equal(1, PlayerPrefs.GetInt("RUN_1000_METERS_CHALLENGETICK"));
        Assert.Equal(0, PlayerPrefs.GetInt("CurScore"));
        // Joining the messages makes any exception appear in the assertion output instead of as a
        // bare count.
        Assert.Equal("", string.Join("\n", Host.Exceptions.Select(e => e.Message)));
    }

    [Fact]
    public void G6_ASlowBumpOnlyTouchesAndTheBestScoreStaysWhenNotBeaten()
    {
        PlayerControls player = Game();
        // At the starting speed the bump only sets carWasTouched, which must clear again within
        // 1.1 seconds.
        Crash(player);
        Assert.Equal(PlayerControls.GameState.Playing, player.CurrentGameState);
        Assert.True(player.carWasTouched);
        Run(1.1f);
        Assert.False(player.carWasTouched);
        // A stored best of 1000000 cannot be beaten, so neither PlayerPrefs nor the leaderboard
        // cache may change after the second crash.
        PlayerPrefs.SetInt("BestScore_OneWay", 1000000);
        player.speed = 90f;
        Crash(player);
        Run(4f);
        Assert.Equal(1000000, PlayerPrefs.GetInt("BestScore_OneWay"));
        Assert.Empty(GooglePlayManager.Instance.BestScores);
    }

    [Fact]
    public void G7_GameOverButtons()
    {
        AndroidAdMob.Client.AdsAvailable = false;
        PlayerControls player = Fast();
        Crash(player);
        Run(4f);
        AndroidAdMob.Client.AdsAvailable = false;
        Run(6f);
        // With no ads available, the free save-me button must show no video and instead play the
        // no-video block tween forward once.
        Send("GameButtons", "SaveMeFreeButton");
        Assert.Equal(0, AndroidAdMob.Client.RewardedVideosShown);
        Assert.Equal(1, Get<UIPlayTween>(Find<GameOverMenu>("GameOverMenu"), "noAvailableVideoBlock_PT").playedForward);
        int score = PlayerPrefs.GetInt("BestScore_OneWay");
        Send("GameButtons", "ShareBtn");
        Assert.Contains(score.ToString(), AndroidSocialGate.Shared.Single());
        Send("GameButtons", "ShowLeaderboard");
        Host.Frame();
        Assert.Contains("LEADERBOARD_ID_ONE_WAY_PLACEHOLDER", GooglePlayManager.Instance.ShownBoards);
        PlayerPrefs.SetInt("TotalMoney", 1499);
        // With 1499 coins the paid save-me is expected to spend nothing.
        Send("GameButtons", "SaveMeMoneyButton");
        Assert.Equal(1499, PlayerPrefs.GetInt("TotalMoney"));
        Send("GameButtons", "PlayAgainFromGameOverBtn");
        Assert.Equal(0, PlayerPrefs.GetInt("CurScore"));
        // The check uses >= because replaying may add coins but must never remove any.
        Assert.True(PlayerPrefs.GetInt("TotalMoney") >= 1499);
        Assert.Equal("Game", Application.loadedLevelName);
        Host.Frame();
        Send("GameButtons", "GoToStoreBtn");
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.Equal(1, PlayerPrefs.GetInt("AllowShowStoreScreen"));
    }

    [Fact]
    public void G8_PauseStopsTimeAndTheMenuPopupLeavesThroughTheAdPath()
    {
        PlayerControls player = Game();
        Send("GameButtons", "PauseBtn");
        Host.Frame();
        Assert.Equal(0f, Time.timeScale);
        Assert.NotNull(GameObject.Find("PauseMenu"));
        float distance = player.Distance;
        Run(1f);
        // With timeScale at 0, a full second of Run must leave Distance unchanged.
        Assert.Equal(distance, player.Distance);
        Send("GameButtons", "ResumeBtn");
        Host.Frame();
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(GameObject.Find("PauseMenu"));
        Send("GameButtons", "ShowBackToMainMenuPopupBtn");
        // Opening the back-to-menu popup puts the game in Pause, and its No button must restore
        // Playing.
        Assert.Equal(PlayerControls.GameState.Pause, player.CurrentGameState);
        Send("GameButtons", "BackToMainMenuPopupNoBtn");
        Assert.Equal(PlayerControls.GameState.Playing, player.CurrentGameState);
        Send("GameButtons", "BackToMainMenuPopupYesBtn");
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void G9_PolicePursuitStartsAtSpeedAndRaisesTheMultiplier()
    {
        PlayerControls player = Fast("PolicePursuitMode");
        // The last pooled car serves as the police car.
        GameObject police = Find<CarPoolManager>("PoolManager").carList.Last();
        police.SetActive(true);
        police.transform.position = player.transform.position;
        Host.Frame();
        // The pursuit starts when the police car's trigger receives the player's collider.
        Send("Car_Police", "OnTriggerEnter", player.GetComponent<Collider>());
        Assert.True(player.PursuitActive);
        // A copy renamed Car_Police is sent into the first police car's front trigger, so the
        // front trigger sees another police car.
        GameObject other = Object.Instantiate(police);
        other.name = "Car_Police";
        var front = Get<CarFrontCollTrigerPolice>(police.GetComponent<CarsObstaclesMovementPolice>(), "carFrontCollTriger");
        Host.SendMessage(front.gameObject, "OnTriggerEnter", other.GetComponent<Collider>());
        Run(1f);
        Assert.Equal(8, player.GetComponent<PlayerScoreUGUI>().Multiplier_k);
        player.Die();
        Run(0.1f);
        // Pursuit ran about 1.1 seconds before Die, so the stored time must exceed 0.5.
        Assert.True(PlayerPrefs.GetFloat("PolicePursuitTime") > 0.5f);
        // Each message is followed by the first line of its stack trace, split at character code
        // 10, which is a line feed.
        Assert.Equal("", string.Join("\n", Host.Exceptions.Select(e => e.Message + e.StackTrace.Split((char)10)[0])));
    }

    [Fact]
    public void G10_TheFirstCheckpointAtFullThrottleAndTheClockRunningOutIntoTheGameOverMenu()
    {
        PlayerControls player = Game("TimeTrialMode");
        GameUIController ui = Find<GameUIController>("GUI_CONTROLLER");
        // The time trial clock starts at 38.0.
        Assert.Equal("38.0", ui.timerLbl.text);
        Send("AccelButton", "OnPress", true);
        Run(40f);
        // Forty seconds at full throttle must carry the player past z -3000 with more than 30
        // seconds left, so a checkpoint must have added time.
        Assert.True(player.transform.position.z <= -3000f);
        Assert.True(float.Parse(ui.timerLbl.text) > 30f);
        Assert.Equal("35s", Host.Objects.Select(g => g.GetComponent<UILabel>()).First(l => l != null && l.name.StartsWith("addedNext")).text);
        Assert.Equal(PlayerControls.GameState.Playing, player.CurrentGameState);
        Send("AccelButton", "OnPress", false);
        // Releasing the throttle and waiting another 40 seconds lets the clock run out, which must
        // leave the player Stopped, not Dead, and open the menu.
        Run(40f);
        Assert.Equal(PlayerControls.GameState.Stopped, player.CurrentGameState);
        Assert.Equal("Time is up", ui.gameOverTextLabel.text);
        Assert.NotNull(GameObject.Find("GameOverMenu"));
        Assert.Equal("", string.Join("\n", Host.Exceptions.Select(e => e.Message)));
    }

    [Fact]
    public void G11_TutorialShowsUntilDontShowIsChosen()
    {
        Game();
        // Ignoring the tutorial hides it for this run only and writes no AllowShowTutorial key.
        Send("IgnoreButton", "OnClick");
        Run(1.1f);
        Assert.Null(GameObject.Find("TutorialPanel"));
        Assert.False(PlayerPrefs.HasKey("AllowShowTutorial"));
        Load("Game");
        // Choosing don't-show stores 1, after which a fresh Game load shows no tutorial panel.
        Send("DontShowButton", "OnClick");
        Run(2f);
        Assert.Equal(1, PlayerPrefs.GetInt("AllowShowTutorial"));
        Assert.Null(GameObject.Find("TutorialPanel"));
        Load("Game");
        Assert.Null(GameObject.Find("TutorialPanel"));
    }
}
