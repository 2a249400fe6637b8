using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using Doozy.Engine;
using Doozy.Engine.UI;
using PixelCrushers.DialogueSystem;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Functions the scripts share.
/// </summary>
public class GlobalFuncs
{
    /// <summary>Appends a line to the system message text, which UpdateManager writes to the log.</summary>
    public static void SystemMsgAddWords(string words, GlobalValues.SYSTEM_PARAMETER.SYSTEM_MSG_ENUM msgType)
    {
        Text text = GlobalValues.GameObjs.SystemMsgScrollViewObj.GetComponent<ScrollRect>().content.gameObject.GetComponent<Text>();
        if (msgType == GlobalValues.SYSTEM_PARAMETER.SYSTEM_MSG_ENUM.ERROR)
        {
            words = "[ERROR] " + words;
        }
        text.text += words + "\n";
    }

    /// <summary>A stored setting, or its default when none is stored.</summary>
    public static T GetSettingValue<T>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM key)
    {
        if (!PlayerPrefs.HasKey(key.ToString()))
        {
            return (T)Convert.ChangeType(defaultSettingValue(key), typeof(T), CultureInfo.InvariantCulture);
        }
        return (T)Convert.ChangeType(PlayerPrefs.GetString(key.ToString()), typeof(T), CultureInfo.InvariantCulture);
    }

    public static void SetSettingValue<T>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM key, T value)
    {
        PlayerPrefs.SetString(key.ToString(), Convert.ToString(value, CultureInfo.InvariantCulture));
        PlayerPrefs.Save();
    }

    private static object defaultSettingValue(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM key)
    {
        switch (key)
        {
            case GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE: return GetDefaultLanguage();
            case GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.RESOLUTION_INDEX: return GlobalValues.SETTING_PARAMETER.DEFAULT_RESOLUTION_INDEX;
            case GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.TALK_FRAME_ALPHA: return GlobalValues.SETTING_PARAMETER.DEFAULT_TALK_FRAME_ALPHA;
            case GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.TALK_SPEED: return GlobalValues.SETTING_PARAMETER.DEFAULT_TALK_SPEED;
            case GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.TALK_CPS: return GlobalValues.SETTING_PARAMETER.DEFAULT_TALK_SPEED_RANGE_ARR[1];
            case GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.VOLUME_ALL: return GlobalValues.SETTING_PARAMETER.DEFAULT_VOLUME_ALL;
            case GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.VOLUME_BGM: return GlobalValues.SETTING_PARAMETER.DEFAULT_VOLUME_BGM;
            case GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.VOLUME_SOUND: return GlobalValues.SETTING_PARAMETER.DEFAULT_VOLUME_SOUND;
            default: return GlobalValues.SETTING_PARAMETER.DEFAULT_AUTO_WAIT_SPEED;
        }
    }

    /// <summary>The language of this system when the text tables hold it, else English.</summary>
    public static string GetDefaultLanguage()
    {
        if (Application.systemLanguage == SystemLanguage.ChineseTraditional || Application.systemLanguage == SystemLanguage.ChineseSimplified)
        {
            return "zh-TW";
        }
        return "en";
    }

    /// <summary>Runs the action after the seconds, on a behaviour of obj.</summary>
    public static void RunMyCoroutine(GameObject obj, UnityAction action, float seconds)
    {
        MonoBehaviour runner = obj.GetComponent<MonoBehaviour>();
        if (runner == null)
        {
            runner = obj.AddComponent<MyMonoBehaviour>();
        }
        runner.StartCoroutine(runLater(action, seconds));
    }

    private static IEnumerator runLater(UnityAction action, float seconds)
    {
        yield return new WaitForSeconds(seconds);
        action();
    }

    /// <summary>Cancels what RunMyCoroutine left pending on obj.</summary>
    public static void StopMyAllCoroutine(GameObject obj)
    {
        MonoBehaviour runner = obj.GetComponent<MonoBehaviour>();
        if (runner != null)
        {
            runner.StopAllCoroutines();
        }
    }

    /// <summary>The first object of that name under parent, hidden ones too, or null.</summary>
    public static GameObject FindChild(Transform parent, string childName)
    {
        foreach (Transform child in parent)
        {
            GameObject found = child.name == childName ? child.gameObject : FindChild(child, childName);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    /// <summary>The element of arr with that ID, or null.</summary>
    public static object IDFindData(int id, Array arr, bool isShowError)
    {
        foreach (object item in arr)
        {
            if ((int)item.GetType().GetProperty("ID").GetValue(item) == id)
            {
                return item;
            }
        }
        if (isShowError)
        {
            SystemMsgAddWords("ID[" + id + "] is not in " + arr.GetType().GetElementType().Name, GlobalValues.SYSTEM_PARAMETER.SYSTEM_MSG_ENUM.ERROR);
        }
        return null;
    }

    public static GlobalValues.GAME_PARAMETER.EquipmentType_ENUM CheckEquipmentType(int id)
    {
        return ((EquipmentData)IDFindData(id, GlobalValues.GameValues.EquipmentDataArr, true)).Type;
    }

    /// <summary>Shows the outfit on Aino's image for its equipment type.</summary>
    public static void EquipSurface(int id)
    {
        setAinoImage(CheckEquipmentType(id), "eq_" + id);
    }

    /// <summary>Shows the body and wear images of the bug level that Bugs falls in.</summary>
    public static void CheckEquipBug(int bodyID, int wearID)
    {
        int bugs = GlobalValues.GameValues.PlayerData.Bugs;
        EquipBugData level = GlobalValues.GameValues.EquipBugDataArr.FirstOrDefault(x => bugs >= x.Min && bugs < x.Max);
        string suffix = level == null ? "" : level.ImageSuffix;
        setAinoImage(GlobalValues.GAME_PARAMETER.EquipmentType_ENUM.BODY, "eq_" + bodyID + suffix);
        setAinoImage(GlobalValues.GAME_PARAMETER.EquipmentType_ENUM.WEAR, "eq_" + wearID + suffix);
    }

    private static void setAinoImage(GlobalValues.GAME_PARAMETER.EquipmentType_ENUM type, string spriteName)
    {
        Sprite sprite;
        GlobalValues.GameObjs.SprResLoadDic.TryGetValue(spriteName, out sprite);
        GlobalValues.GameObjs.DressingObjsDict[GlobalValues.GameObjs.DressingObjsDict_ENUM.Aino].transform.Find(type.ToString()).GetComponent<Image>().sprite = sprite;
    }

    /// <summary>The god mode panel shows the values as they are now.</summary>
    public static void ShowAllPlayerData()
    {
        GlobalValues.GameObjs.GodModeObj.GetComponentInChildren<SetParameterPanel>(true).updateNewData();
    }

    public static void SetText(GameObject obj, string text, bool isAppend, bool isShow)
    {
        TextMeshProUGUI textMesh = obj.GetComponent<TextMeshProUGUI>();
        textMesh.text = isAppend ? textMesh.text + text : text;
        if (isShow)
        {
            obj.SetActive(true);
        }
    }

    /// <summary>The channel's audio source (an object of that name) plays the clip.</summary>
    public static void PlayAudio(string channel, string clipName, float volume, float fadeSeconds)
    {
        AudioSource source = GameObject.Find(channel).GetComponent<AudioSource>();
        source.clip = new AudioClip { name = clipName };
        source.volume = volume;
        source.Play();
    }

    /// <summary>The actor's name as the following subtitles show it.</summary>
    public static void ChangeActorName(string actorName, string newDisplayName)
    {
        DialogueLua.SetActorField(actorName, "Display Name", newDisplayName);
    }

    public static void StartMenuAnime()
    {
        GlobalValues.GameObjs.StartMenuObj.SetActive(true);
        GlobalValues.GameObjs.StartMenuObj.GetComponent<UIView>().Show(false);
    }

    /// <summary>Shows the main panel, the view that holds its setting button.</summary>
    public static void ReturnMainPanel()
    {
        UIView mainView = GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting].GetComponentInParent<UIView>();
        mainView.gameObject.SetActive(true);
        mainView.Show(false);
    }

    /// <summary>Closes what runs, a conversation or the dressing room, as a restart does.</summary>
    public static void CheckToCloseWithReStart()
    {
        if (DialogueManager.isConversationActive)
        {
            DialogueManager.StopConversation();
        }
        if (GlobalValues.GameValues.IsDressing)
        {
            GlobalValues.GameValues.IsDressing = false;
            GlobalValues.GameObjs.DressingObjsDict[GlobalValues.GameObjs.DressingObjsDict_ENUM.DressingPanel].GetComponentInParent<UIView>().Hide(true);
        }
        GlobalValues.GameValues.IsInAVG = false;
        GlobalValues.GameValues.IsInTutorial = false;
        Time.timeScale = 1f;
    }

    /// <summary>The game back at its start menu with a new game, as after the start.</summary>
    public static void ReStart()
    {
        CheckToCloseWithReStart();
        UnityEngine.SceneManagement.SceneManager.LoadScene("InGame");
    }

    /// <summary>Ends the good end's animation and goes to its result.</summary>
    public static void GoodEndingResultState()
    {
        GlobalValues.GameValues.IsGoodEndAnimating = false;
        GlobalValues.GameValues.IsGoodEndAnimeEnd = false;
        GameEventMessage.SendEvent("GoodEndResult");
    }
}
