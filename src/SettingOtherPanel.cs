/*
 * Keeps the settings controls and the stored settings in step: listeners attached in Awake store
 * each change of the two dropdowns and of every slider but talk speed at once, and OnEnable copies
 * the stored values back into the controls whenever the panel is shown. Talk speed is stored only
 * by TalkSpeedSliderPointerUp, together with a characters-per-second value derived from it.
 * Assigning a Unity UI control's value fires onValueChanged when the value differs, so OnEnable
 * can run those listeners too, including the language refresh.
 */
using PixelCrushers.DialogueSystem;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The settings panel's controls: each shows its stored setting and stores what the player sets.
/// </summary>
public class SettingOtherPanel : MyMonoBehaviour
{
    /// <summary>
    /// Its options are read as positions in GlobalValues.SETTING_PARAMETER.LanguageList, both when
    /// storing and when showing, so the option order must match that list.
    /// </summary>
    public Dropdown LanguageDropdown;
    public Dropdown ResolutionDropdown;
    public Slider TalkFrameAlphaSlider;
    public Slider TalkSpeedSlider;
    public Slider VolumeAllSlider;
    public Slider VolumeBGMSlider;
    public Slider VolumeSoundSlider;
    public Slider AutoWaitSlider;
    /// <summary>Set when the settings were just reset, so the next OnEnable applies them.</summary>
    public bool IsFromReset = false;

    private void Awake()
    {
        // The language string at the chosen position is stored, not the index, and it is stored
        // before both UILang calls, so the menus refresh after the new value is in place.
        LanguageDropdown.onValueChanged.AddListener(index =>
        {
            GlobalFuncs.SetSettingValue(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE, GlobalValues.SETTING_PARAMETER.LanguageList[index]);
            StartMenuInit.UILang();
            GameInit.UILang();
        });
        ResolutionDropdown.onValueChanged.AddListener(index => GlobalFuncs.SetSettingValue(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.RESOLUTION_INDEX, index));
        joinSlider(TalkFrameAlphaSlider, GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.TALK_FRAME_ALPHA);
        joinSlider(VolumeAllSlider, GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.VOLUME_ALL);
        joinSlider(VolumeBGMSlider, GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.VOLUME_BGM);
        joinSlider(VolumeSoundSlider, GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.VOLUME_SOUND);
        joinSlider(AutoWaitSlider, GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.AUTO_WAIT_SPEED);
    }

    /// <summary>
    /// Each call captures its own key, so every slider's listener writes only to the setting passed
    /// with it.
    /// </summary>
    private void joinSlider(Slider slider, GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM key)
    {
        slider.onValueChanged.AddListener(value => GlobalFuncs.SetSettingValue(key, value));
    }

    public void OnEnable()
    {
        LanguageDropdown.value = GlobalValues.SETTING_PARAMETER.LanguageList.IndexOf(GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE));
        ResolutionDropdown.value = GlobalFuncs.GetSettingValue<int>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.RESOLUTION_INDEX);
        TalkFrameAlphaSlider.value = GlobalFuncs.GetSettingValue<float>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.TALK_FRAME_ALPHA);
        TalkSpeedSlider.value = GlobalFuncs.GetSettingValue<float>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.TALK_SPEED);
        VolumeAllSlider.value = GlobalFuncs.GetSettingValue<float>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.VOLUME_ALL);
        VolumeBGMSlider.value = GlobalFuncs.GetSettingValue<float>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.VOLUME_BGM);
        VolumeSoundSlider.value = GlobalFuncs.GetSettingValue<float>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.VOLUME_SOUND);
        AutoWaitSlider.value = GlobalFuncs.GetSettingValue<float>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.AUTO_WAIT_SPEED);
        // Only the first OnEnable after a reset passes the stored language to DialogueManager; the
        // dropdown listener never calls DialogueManager.SetLanguage itself.
        if (IsFromReset)
        {
            IsFromReset = false;
            DialogueManager.SetLanguage(GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE));
        }
    }

    /// <summary>Stores the talk speed slider and the characters a second it stands for.</summary>
    public void TalkSpeedSliderPointerUp()
    {
        float[] range = GlobalValues.SETTING_PARAMETER.DEFAULT_TALK_SPEED_RANGE_ARR;
        GlobalFuncs.SetSettingValue(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.TALK_SPEED, TalkSpeedSlider.value);
        // A slider value of 0 gives range[0] and 1 gives range[2], linearly between: with range[0]
        // at 10 and range[2] at 50, a value of 0.5 gives 10 + 40 × 0.5 = 30.
        GlobalFuncs.SetSettingValue(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.TALK_CPS, range[0] + (range[2] - range[0]) * TalkSpeedSlider.value);
    }
}
