/*
 * Exercises small standalone components by building objects by hand, adding the component and
 * filling private fields with Scenes.Set, then checking the effect after a call, a frame or some
 * simulated time. The other two tests attach the challenge and meat-scale scripts to a running
 * game and check the PlayerPrefs keys they write.
 */
using UnityEngine;
using Xunit;

public class PartsTests : Engine
{
    [Fact]
    public void P1_SmallParts()
    {
        MainMenu();
        GameObject go = Scenes.Obj("Parts");
        // ToggleActive turns an active object inactive. SetActiveGO with activate set to false
        // deactivates its object on the SetActive message once it has had a frame to start.
        Scenes.Add<ActiveStateToggler>(go).ToggleActive();
        Assert.False(go.activeSelf);
        go.SetActive(true);
        Scenes.Add<SetActiveGO>(go).activate = false;
        Host.Frame();
        Host.SendMessage(go, "SetActive");
        Assert.False(go.activeSelf);

        GameObject doomed = Scenes.Obj("Doomed");
        // DestroySelf must take effect at once, so the Unity null comparison is true right after
        // the call.
        Scenes.Add<DestroyMe>(doomed).DestroySelf();
        Assert.True(doomed == null);

        // With GraphicsSettings at 0, the low-end component disables its object after one frame.
        PlayerPrefs.SetInt("GraphicsSettings", 0);
        GameObject low = Scenes.Obj("LowEnd");
        Scenes.Add<DisableOnLowEndDevice>(low);
        Host.Frame();
        Assert.False(low.activeSelf);

        GameObject lamp = Scenes.Obj("Lamp");
        Scenes.Add<Light>(lamp);
        ChangeColor color = Scenes.Add<ChangeColor>(lamp);
        // SetGreen writes the light's green channel, and a pointer click leaves alpha at 1.
        color.SetGreen(0.5f);
        Assert.Equal(0.5f, lamp.GetComponent<Light>().color.g);
        Assert.Throws<System.IndexOutOfRangeException>(() => color.OnValueChanged(1f, 4));
        color.OnPointerClick(null);
        Assert.Equal(1f, lamp.GetComponent<Light>().color.a);

        // The drift object starts inactive. After 3 s with the component disabled and then 3 s
        // enabled, the smoke must be active and its particles playing.
        GameObject smoke = Scenes.Obj("DriftSmoke");
        GameObject driftGO = Scenes.Obj("Drift", null, false);
        DriftSvokeActivator drift = Scenes.Add<DriftSvokeActivator>(driftGO);
        Scenes.Set(drift, "driftSmokeGO", smoke);
        Scenes.Set(drift, "driftSmokeParticle", Scenes.Add<ParticleSystem>(smoke));
        driftGO.SetActive(true);
        drift.enabled = false;
        Run(3f);
        drift.enabled = true;
        Run(3f);
        Assert.True(smoke.activeSelf && smoke.GetComponent<ParticleSystem>().isPlaying);

        GameObject store = Scenes.Obj("Store");
        StoreManager manager = Scenes.Add<StoreManager>(store);
        var units = Scenes.Add<UnityEngine.UI.Text>(Scenes.Obj("Units", store));
        // Item 100 is exhaustible with one stored unit. After a frame with StoreTest its label
        // reads 0, and using the item drops the stored count to 0.
        manager.StoreObjects.Add(new StoreObject { ObjectId = 100, ExhaustibleType = true, AvailableUnits = units });
        PlayerPrefs.SetInt("StoreItemUnits_100", 1);
        Scenes.Set(Scenes.Add<StoreTest>(store), "StoreManagerScript", manager);
        Host.Frame();
        Assert.Equal("0", units.text);
        manager.UseExhaustibleItem(100);
        Assert.Equal(0, PlayerPrefs.GetInt("StoreItemUnits_100"));

        Scenes.Add<ApplicationManager>(go).Quit();
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void S2_ChallengesTickReachedMilestones()
    {
        Game();
        GameObject go = Scenes.Obj("Challenges");
        CheckNewChallenges check = Scenes.Add<CheckNewChallenges>(go);
        Scenes.Set(check, "challengesPopupTP", Scenes.Add<TweenPosition>(Scenes.Obj("Popup", go)));
        Scenes.Set(check, "lastOpenedChallengeText1", Scenes.Add<UILabel>(Scenes.Obj("Text1", go)));
        Scenes.Set(check, "lastOpenedChallengeText2", Scenes.Add<UILabel>(Scenes.Obj("Text2", go)));
        // 5000 meat ticks the 1000 and 5000 challenges but not the 10000 one, and 4 wing attempts
        // fall short of the five-wing challenge.
        PlayerPrefs.SetInt("TotalMeat", 5000);
        PlayerPrefs.SetInt("SavedWingsAttempts", 4);
        check.CheckChallenges();
        Assert.Equal(1, PlayerPrefs.GetInt("COLLECT_1000_MEAT_CHALLENGETICK"));
        Assert.Equal(1, PlayerPrefs.GetInt("COLLECT_5000_MEAT_CHALLENGETICK"));
        Assert.Equal(0, PlayerPrefs.GetInt("COLLECT_10000_MEAT_CHALLENGETICK"));
        Assert.Equal(0, PlayerPrefs.GetInt("COLLECT_5_WINGS_CHALLENGETICK"));
    }

    [Fact]
    public void S4_MeatScaleDoublesTheMultiplierAndSavesItOnDeath()
    {
        PlayerControls player = Game();
        GameObject go = Scenes.Obj("MeatScale");
        MeatScaleScript scale = Scenes.Add<MeatScaleScript>(go);
        Scenes.Set(scale, "playerControls", player);
        Scenes.Set(scale, "scaleSprite", Scenes.Add<UISprite>(Scenes.Obj("Scale", go)));
        Scenes.Set(scale, "multiplierLbl", Scenes.Add<UILabel>(Scenes.Obj("Mult", go)));
        Host.Frame();
        // Fifty meat fills half the scale, so a full scale is 100. 150 raises the multiplier to 2,
        // shown in the label, and death saves that 2 under Multiplier.
        Scenes.Set(scale, "curNumOfMeat", 50);
        Run(0.1f);
        Assert.Equal(0.5f, Get<UISprite>(scale, "scaleSprite").fillAmount);
        Scenes.Set(scale, "curNumOfMeat", 150);
        Run(0.1f);
        Assert.Equal(2, scale.multiplier);
        Assert.Equal("2", Get<UILabel>(scale, "multiplierLbl").text);
        player.Die();
        Run(0.1f);
        Assert.Equal(2, PlayerPrefs.GetInt("Multiplier"));
    }
}
