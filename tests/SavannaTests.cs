/*
 * Builds savanna-stage objects by hand on a loaded game and checks crown and wings pickups, the
 * power-up buttons, the stage start, the lion run and obstacles that end a run. Controller creates
 * a CrownAndWingsController and fills its fields through Scenes.Set, making a child object named
 * after each field. Pickup makes a tagged coin carrying CrownWingsPowerUps. Each test runs a
 * Host.Frame after building its objects and before sending them messages.
 */
using UnityEngine;
using Xunit;

public class SavannaTests : Engine
{
    private static GameObject Child(GameObject parent, string name) { return Scenes.Obj(name, parent); }

    private static CrownAndWingsController Controller(PlayerControls player)
    {
        GameObject go = Scenes.Obj("CROWN_WINGS_CONTROLLER");
        Scenes.Add<AudioSource>(go);
        var c = Scenes.Add<CrownAndWingsController>(go);
        // Linking the player's power-up component and controls is what lets spending a use change
        // powers.CurrentPowerState.
        Scenes.Set(c, "poweUpsUGUI", player.GetComponent<PlayerPoweUpsUGUI>());
        Scenes.Set(c, "playerControls", player);
        foreach (string f in new[] { "wingsGO", "crownGO" }) Scenes.Set(c, f, Child(go, f));
        Scenes.Set(c, "crownParticles", Scenes.Add<ParticleSystem>(Child(go, "crownParticles")));
        foreach (string f in new[] { "wingsAnimator", "lionAnimator" }) Scenes.Set(c, f, Scenes.Add<Animator>(Child(go, f)));
        // Each label sits one level down, under a child named after the field with Block appended.
        foreach (string f in new[] { "wingsNumLblNGUI", "crownNumLblNGUI" }) Scenes.Set(c, f, Scenes.Add<UILabel>(Child(Child(go, f + "Block"), f)));
        foreach (string f in new[] { "wingsUIBtn", "crownUIBtn" }) Scenes.Set(c, f, Scenes.Add<UIButton>(Child(go, f)));
        foreach (string f in new[] { "wingsTimer", "crownTimer" }) Scenes.Set(c, f, Scenes.Add<UISprite>(Child(go, f)));
        return c;
    }

    private static GameObject Pickup(CrownWingsPowerUps.Type type)
    {
        GameObject go = Scenes.Obj("Pickup" + type);
        // Only Wings gets WingsCoin; every other type is tagged CrownCoin.
        go.tag = type == CrownWingsPowerUps.Type.Wings ? "WingsCoin" : "CrownCoin";
        Scenes.Add<Renderer>(go);
        Scenes.Add<Collider>(go);
        Child(go, "Particles");
        Scenes.Add<CrownWingsPowerUps>(go).type = type;
        return go;
    }

    [Fact]
    public void S1_TwoPiecesMakeAUseAndTheButtonsSpendItOnAPowerUp()
    {
        PlayerControls player = Game();
        PlayerPoweUpsUGUI powers = player.GetComponent<PlayerPoweUpsUGUI>();
        CrownAndWingsController c = Controller(player);
        // The frame lets the controller initialise before the buttons are read; wings starts
        // disabled while no use is saved.
        Host.Frame();
        UIButton wings = Get<UIButton>(c, "wingsUIBtn"), crown = Get<UIButton>(c, "crownUIBtn");
        // onClick is wired to StartFly and StartCrown here, so sending OnClick to each button
        // object spends a use.
        wings.onClick.Add(new EventDelegate(c, "StartFly"));
        crown.onClick.Add(new EventDelegate(c, "StartCrown"));
        Assert.False(wings.isEnabled);

        Collider body = player.GetComponent<Collider>();
        Host.SendMessage(Pickup(CrownWingsPowerUps.Type.Wings), "OnTriggerEnter", body);
        // Two wings pieces make one saved use: the count is 0 after the first, 1 after the second,
        // and a third piece alone leaves it at 1.
        Assert.Equal(0, PlayerPrefs.GetInt("SavedWingsAttempts"));
        Host.SendMessage(Pickup(CrownWingsPowerUps.Type.Wings), "OnTriggerEnter", body);
        Assert.Equal(1, PlayerPrefs.GetInt("SavedWingsAttempts"));
        Host.SendMessage(Pickup(CrownWingsPowerUps.Type.Wings), "OnTriggerEnter", body);
        Assert.Equal(1, PlayerPrefs.GetInt("SavedWingsAttempts"));
        Assert.Equal("1", Get<UILabel>(c, "wingsNumLblNGUI").text);

        Host.SendMessage(wings.gameObject, "OnClick");
        Assert.Equal(PlayerPoweUpsUGUI.State.FastRun, powers.CurrentPowerState);
        Assert.Equal(0, PlayerPrefs.GetInt("SavedWingsAttempts"));
        // Once FastRunDuration has passed the state returns to Normal, and a click with no uses
        // left must not start FastRun again.
        Run(powers.FastRunDuration + 0.1f);
        Assert.Equal(PlayerPoweUpsUGUI.State.Normal, powers.CurrentPowerState);
        Host.SendMessage(wings.gameObject, "OnClick");
        Assert.Equal(PlayerPoweUpsUGUI.State.Normal, powers.CurrentPowerState);

        PlayerPrefs.SetInt("SavedCrownAttempts", 0);
        // Starting from 0, three crown pieces likewise yield one use, which the crown button
        // spends on CoinMagnet.
        c.AddCrownPieses();
        c.AddCrownPieses();
        c.AddCrownPieses();
        Assert.Equal(1, PlayerPrefs.GetInt("SavedCrownAttempts"));
        Host.SendMessage(crown.gameObject, "OnClick");
        Assert.Equal(PlayerPoweUpsUGUI.State.CoinMagnet, powers.CurrentPowerState);
        Assert.Equal(0, PlayerPrefs.GetInt("SavedCrownAttempts"));

        GameObject shield = Scenes.Obj("Shield");
        Scenes.Add<PowerUpObjectUGUI>(shield).PowerUpType = PlayerPoweUpsUGUI.State.Invincible;
        Host.Frame();
        Host.SendMessage(shield, "OnTriggerEnter", body);
        Assert.Equal(PlayerPoweUpsUGUI.State.Invincible, powers.CurrentPowerState);
        // The shield pickup grants Invincible and is moved down to y -10; Invincible must survive
        // Die followed by Respawn.
        Assert.Equal(-10f, shield.transform.position.y);
        player.Die();
        player.Respawn();
        Assert.Equal(PlayerControls.GameState.Playing, player.CurrentGameState);
        Assert.Equal(PlayerPoweUpsUGUI.State.Invincible, powers.CurrentPowerState);
    }

    [Fact]
    public void S3_StageStartLionRunAndObstaclesEndingTheRun()
    {
        PlayerControls player = Game();
        GameObject stage = Scenes.Obj("Stage");
        var start = Scenes.Add<StartSavannaStage>(stage);
        UILabel label = Scenes.Add<UILabel>(Child(stage, "StartLabel"));
        Child(label.gameObject, "Hint");
        Scenes.Set(start, "startGameLbl", label);
        Scenes.Set(start, "startBtnUIBtnsScript", Find<GameUIBtnsScript>("StartButton"));
        // Without AllowShowTutorial set, the start button stays, the start label is disabled and
        // AllowPlayJungle stays 0.
        Run(0.1f);
        Assert.NotNull(GameObject.Find("StartButton"));
        Assert.False(label.enabled);
        Assert.Equal(0, PlayerPrefs.GetInt("AllowPlayJungle"));

        PlayerPrefs.SetInt("AllowShowTutorial", 1);
        Load("Game");
        GameObject stage2 = Scenes.Obj("Stage2");
        var start2 = Scenes.Add<StartSavannaStage>(stage2);
        // This start label is placed on the parent of a Hint child, mirroring the first stage's
        // label-with-Hint layout.
        Scenes.Set(start2, "startGameLbl", Scenes.Add<UILabel>(Child(Child(stage2, "Label"), "Hint").transform.parent.gameObject));
        Scenes.Set(start2, "startBtnUIBtnsScript", Find<GameUIBtnsScript>("StartButton"));
        Run(0.1f);
        Assert.Null(GameObject.Find("StartButton"));
        // The player is looked up again because the Game reload replaced the earlier object.
        player = Find<PlayerControls>("Player");

        GameObject lionRig = Scenes.Obj("LionRig");
        var run = Scenes.Add<LionStartRunScript>(lionRig);
        GameObject lion = Child(lionRig, "Lion");
        Scenes.Set(run, "animator", Scenes.Add<Animator>(lion));
        Scenes.Set(run, "lionTransform", lion.transform);
        Scenes.Set(run, "moveTarget", Child(lionRig, "Target").transform);
        Host.Frame();
        // StartRun sets the animator's StartRun bool, and the lion object must be inactive 2.1
        // seconds later.
        run.StartRun();
        Assert.True(lion.GetComponent<Animator>().GetBool("StartRun"));
        Run(2.1f);
        Assert.False(lion.activeSelf);

        Collider body = player.GetComponent<Collider>();
        GameObject zulu = Scenes.Obj("Zulu");
        Scenes.Add<AudioSource>(zulu);
        var zuluScript = Scenes.Add<ZuluManScript>(zulu);
        Scenes.Set(zuluScript, "anim", Scenes.Add<Animator>(zulu));
        Host.Frame();
        // The player entering the Zulu trigger must set AllowAttack on its animator.
        Host.SendMessage(zulu, "OnTriggerEnter", body);
        Assert.True(zulu.GetComponent<Animator>().GetBool("AllowAttack"));

        GameObject water = Scenes.Obj("Water");
        Scenes.Add<AudioSource>(water);
        var pool = Scenes.Add<WaterObstacle>(water);
        var type = Scenes.Add<ObstaclesTypeCol_GameOver>(water);
        type.collisionType = ObstaclesTypeCol_GameOver.CollisionType.Water;
        // The water obstacle gets a collision-type component set to Water and a splash child;
        // entering it must kill the player, record Water as GameOverType and bring up the
        // game-over menu within 2 seconds.
        Scenes.Set(pool, "obstaclesTypeCol_GameOver", type);
        Scenes.Set(pool, "splashParticles", Child(water, "Splash"));
        Host.Frame();
        Host.SendMessage(water, "OnTriggerEnter", body);
        Assert.Equal(PlayerControls.GameState.Dead, player.CurrentGameState);
        Assert.Equal("Water", PlayerPrefs.GetString("GameOverType"));
        Run(2f);
        Assert.NotNull(GameObject.Find("GameOverMenu"));
    }
}
