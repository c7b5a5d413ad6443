using UnityEngine;
using Xunit;

public class MainMenuTests : Engine
{
    [Fact]
    public void M2_FirstLaunchSetsDefaultsAndASecondStartKeepsThem()
    {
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
        Assert.Empty(Host.Exceptions);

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
