/*
 * Restores the default settings when pressed: language, resolution index, talk frame alpha, talk
 * speed, characters per second, the three volumes and auto-wait speed are each written through
 * GlobalFuncs.SetSettingValue. Fullscreen is turned on at once, and the default resolution is
 * handed to a coroutine with a 0.1 argument. The linked SettingOtherPanel is then refreshed, and
 * the start menu and game texts are reloaded for the restored language.
 */
using UnityEngine;

public class BtnSettingReset : BtnCtrlParent {
    public SettingOtherPanel panel;
	override public void OnBtn() {
        GlobalFuncs.SetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE, GlobalFuncs.GetDefaultLanguage());


        Screen.fullScreen = true;
        UnityEngine.Events.UnityAction myReturn = new UnityEngine.Events.UnityAction(() => {
            Screen.SetResolution(GlobalValues.SETTING_PARAMETER.ResolutionList[GlobalValues.SETTING_PARAMETER.DEFAULT_RESOLUTION_INDEX].Item1,
                GlobalValues.SETTING_PARAMETER.ResolutionList[GlobalValues.SETTING_PARAMETER.DEFAULT_RESOLUTION_INDEX].Item2, true);
        });
        // Coroutines already running on this object are stopped first, and only then is the
        // resolution action queued.
        GlobalFuncs.StopMyAllCoroutine(this.CachedGameObject());
        GlobalFuncs.RunMyCoroutine(this.CachedGameObject(), myReturn, 0.1f);
        GlobalFuncs.SetSettingValue<int>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.RESOLUTION_INDEX, GlobalValues.SETTING_PARAMETER.DEFAULT_RESOLUTION_INDEX);
        GlobalFuncs.SetSettingValue<float>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.TALK_FRAME_ALPHA, GlobalValues.SETTING_PARAMETER.DEFAULT_TALK_FRAME_ALPHA);
        GlobalFuncs.SetSettingValue<float>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.TALK_SPEED, GlobalValues.SETTING_PARAMETER.DEFAULT_TALK_SPEED);
        // Characters per second has no default constant of its own; it takes index 1, the second
        // entry, of the talk speed range array.
        GlobalFuncs.SetSettingValue<float>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.TALK_CPS, GlobalValues.SETTING_PARAMETER.DEFAULT_TALK_SPEED_RANGE_ARR[1]);

        GlobalFuncs.SetSettingValue<float>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.VOLUME_ALL, GlobalValues.SETTING_PARAMETER.DEFAULT_VOLUME_ALL);
        GlobalFuncs.SetSettingValue<float>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.VOLUME_BGM, GlobalValues.SETTING_PARAMETER.DEFAULT_VOLUME_BGM);
        GlobalFuncs.SetSettingValue<float>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.VOLUME_SOUND, GlobalValues.SETTING_PARAMETER.DEFAULT_VOLUME_SOUND);


        GlobalFuncs.SetSettingValue<float>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.AUTO_WAIT_SPEED, GlobalValues.SETTING_PARAMETER.DEFAULT_AUTO_WAIT_SPEED);

        // The flag is set before OnEnable is called by hand, so the refresh that OnEnable runs can
        // see that it comes from a reset.
        panel.IsFromReset = true;
        panel.OnEnable();
        panel.TalkSpeedSliderPointerUp();

        // Runs last, after the language setting has been written.
        StartMenuInit.UILang();
        GameInit.UILang();
    }
}
