/*
 * Tests the Other tab of the settings panel. The constructor first sets a 1280×720 windowed
 * screen, so reset has a resolution to change, then opens the panel at that tab.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SettingsTests : GameTest
{
    static T Setting<T>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM key) { return GlobalFuncs.GetSettingValue<T>(key); }

    public SettingsTests()
    {
        Screen.SetResolution(1280, 720, false);
        Click("MainPanel/BtnSetting");
        Click("TabSettingOtherPanel");
    }

    [Fact]
    public void ResetBringsBackEveryDefaultAndTheDefaultResolutionAMomentLater()
    {
        // Language index 1 switches the UI texts. Releasing the talk speed slider converts its
        // value to characters per second: 0.9 gives about 82, against 50 at the default 0.5.
        Host.Set("LanguageDropdown", "1");
        Host.Set("VolumeBGMSlider", "0.9");
        Host.Set("TalkSpeedSlider", "0.9");
        Get<SettingOtherPanel>("SettingOtherPanel").TalkSpeedSliderPointerUp();
        Assert.Equal("讀取", Text("BtnLoad/BtnLoadText"));
        Assert.Equal(82f, Setting<float>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.TALK_CPS), 3);

        // Reset restores every default at once, fullscreen included. The resolution changes only
        // after a delay: the width is still 1280 at first and 1920×1080 within 0.1 s.
        Click("BtnSettingReset");
        Assert.Equal(GlobalFuncs.GetDefaultLanguage(), Setting<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE));
        Assert.Equal(0.5f, Setting<float>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.VOLUME_BGM));
        Assert.Equal(0.5f, Setting<float>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.TALK_SPEED));
        Assert.Equal(50f, Setting<float>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.TALK_CPS));
        Assert.Equal(0.5f, Get<Slider>("VolumeBGMSlider").value);
        Assert.Equal(0.5f, Get<Slider>("TalkSpeedSlider").value);
        Assert.Equal(GlobalValues.SETTING_PARAMETER.LanguageList.IndexOf(GlobalFuncs.GetDefaultLanguage()), Get<Dropdown>("LanguageDropdown").value);
        Assert.Equal(GlobalValues.GameObjs.UITextTable.GetFieldTextForLanguage("BtnLoadText", GlobalFuncs.GetDefaultLanguage()), Text("BtnLoad/BtnLoadText"));
        Assert.True(Screen.fullScreen);
        Assert.Equal(1280, Screen.width);
        Wait(0.1f);
        Assert.Equal(1920, Screen.width);
        Assert.Equal(1080, Screen.height);
    }

    [Fact]
    public void ASecondResetWithinATenthOfASecondCancelsThePendingResolutionChange()
    {
        // A second reset two frames after the first cancels the first one's pending change, so
        // only one resolution change happens.
        int before = Screen.resolutionChanges;
        Click("BtnSettingReset");
        Engine.Frames(2);
        Click("BtnSettingReset");
        Wait(0.3f);
        Assert.Equal(before + 1, Screen.resolutionChanges);
    }

    [Fact]
    public void RestartShowsTheStartMenuWithANewGameAndKeepsTheSettings()
    {
        // Restart gives a new game's player data, with Bugs back at 100 and no tutorials seen. It
        // keeps the chosen language.
        Host.Set("LanguageDropdown", "1");
        Player.HasTutorialList.Add("101");
        Player.Bugs = 10;
        Click("BtnRestart");
        Assert.Equal(100, Player.Bugs);
        Assert.Empty(Player.HasTutorialList);
        Assert.True(Host.Find("StartMenu").activeInHierarchy);
        Assert.False(Host.Find("SettingPanel").activeSelf);
        Assert.Equal("讀取", Text("BtnLoad/BtnLoadText"));
    }
}
