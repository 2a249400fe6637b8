/*
 * Sets up the in-game scene once, from Awake on the root object. It looks up the named scene
 * objects into GlobalValues.GameObjs, loads the data tables, text tables, sprites and dialogue
 * database from Resources, starts a fresh PlayerData from the new-game template, and reads each
 * save slot. Order matters, because later steps read what earlier ones stored: the listeners need
 * the objects findSceneObjs found, and InitGame needs EquipmentDataArr and DressingWithTypeList
 * from loadData. InitGame rebuilds the game from whatever PlayerData holds, and UILang rewrites
 * the texts under the uiRoot that Awake keeps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PixelCrushers;
using PixelCrushers.DialogueSystem;
using SimpleJSON;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start of the in-game scene, on its root object: fills GlobalValues from the scene and the
/// game's data, makes a new game, reads the save slots and builds the game from the player data.
/// </summary>
public class GameInit : MyMonoBehaviour
{
    /// <summary>
    /// Static so the static UILang can reach the root; it is set only in Awake, so UILang has no
    /// root until a GameInit has awoken.
    /// </summary>
    private static GameObject uiRoot;

    private void Awake()
    {
        // Must come first, since findSceneObjs searches below this root.
        uiRoot = CachedGameObject();
        findSceneObjs();
        // Loads the tables that InitGame and UILang read later in this method, such as
        // EquipmentDataArr, DressingWithTypeList and the UI text table.
        loadData();
        GlobalValues.GameValues.TutorialObj = new Tutorial();
        GlobalValues.GameValues.DataManager = new DataManager();
        // Every Awake starts from the new-game template, so ReStart, which reloads this scene,
        // begins a new game.
        GlobalValues.GameValues.PlayerData = JsonUtility.FromJson<PlayerData>(loadText("Data/NewPlayerData"));
        // One entry per slot, with index i matching DataManager.SaveFilePath(i).
        GlobalValues.GameValues.SaveFileJSONNodeArr = new JSONNode[DataManager.SaveFileCount];
        for (int i = 0; i < DataManager.SaveFileCount; i++)
        {
            string saveFile = DataManager.MyLoadFile(DataManager.SaveFilePath(i));
            // A slot whose load returns null stays null, which marks it empty; otherwise only the
            // parsed node's first child, at index 0, is kept.
            GlobalValues.GameValues.SaveFileJSONNodeArr[i] = saveFile == null ? null : JSONNode.Parse(saveFile)[0];
        }
        // Runs after findSceneObjs, since the listeners are attached to objects it looked up.
        joinSceneEvents();
        InitGame();
        UILang();
    }

    private void findSceneObjs()
    {
        // MainPanel and SettingPanel both have a BtnSetting entry, so each is searched under its
        // own panel; the other dictionaries search the whole root and take the first object found
        // with each name.
        GlobalValues.GameObjs.MainPanelObjsDict = findDict<GlobalValues.GameObjs.MainPanelObjsDict_ENUM>(GlobalFuncs.FindChild(uiRoot.transform, "MainPanel").transform);
        GlobalValues.GameObjs.SettingPanelObjsDict = findDict<GlobalValues.GameObjs.SettingPanelObjsDict_ENUM>(GlobalFuncs.FindChild(uiRoot.transform, "SettingPanel").transform);
        GlobalValues.GameObjs.AVGPanelObjsDict = findDict<GlobalValues.GameObjs.AVGPanelObjsDict_ENUM>(uiRoot.transform);
        GlobalValues.GameObjs.DressingObjsDict = findDict<GlobalValues.GameObjs.DressingObjsDict_ENUM>(uiRoot.transform);
        GlobalValues.GameObjs.EquipmentPanelObjsDict = findDict<GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM>(uiRoot.transform);
        GlobalValues.GameObjs.SavePanelObjsDict = findDict<GlobalValues.GameObjs.SavePanelObjsDict_ENUM>(uiRoot.transform);
        GlobalValues.GameObjs.LoadPanelObjsDict = findDict<GlobalValues.GameObjs.LoadPanelObjsDict_ENUM>(uiRoot.transform);
        GlobalValues.GameObjs.MsgBoxObjsDict = findDict<GlobalValues.GameObjs.MsgBoxObjsDict_ENUM>(uiRoot.transform);
        GlobalValues.GameObjs.TutorialObjsDict = findDict<GlobalValues.GameObjs.TutorialObjsDict_ENUM>(uiRoot.transform);
        GlobalValues.GameObjs.StartMenuObj = GlobalFuncs.FindChild(uiRoot.transform, "StartMenu");
        GlobalValues.GameObjs.StartMenuLoadPanelObj = GlobalFuncs.FindChild(uiRoot.transform, "StartMenuLoadPanel");
        GlobalValues.GameObjs.StartMenuLoadConfirmPanelObj = GlobalFuncs.FindChild(uiRoot.transform, "StartMenuLoadConfirmPanel");
        GlobalValues.GameObjs.GodModeObj = GlobalFuncs.FindChild(uiRoot.transform, "GodModeObj");
        GlobalValues.GameObjs.DialogueSystemObj = GlobalFuncs.FindChild(uiRoot.transform, "DialogueSystemObj");
        GlobalValues.GameObjs.SystemMsgScrollViewObj = GlobalFuncs.FindChild(uiRoot.transform, "SystemMsgScrollView");
    }

    /// <summary>Each object of the enum's names under root, hidden ones too.</summary>
    private static Dictionary<T, GameObject> findDict<T>(Transform root) where T : struct, Enum
    {
        // Every enum name becomes a key; a name with no matching object still gets its key, with
        // null as the value, since FindChild returns null.
        return Enum.GetValues(typeof(T)).Cast<T>().ToDictionary(key => key, key => GlobalFuncs.FindChild(root, key.ToString()));
    }

    private static string loadText(string path)
    {
        // Resources.Load returns null for a missing asset, so a wrong path fails here when .text
        // is read.
        return Resources.Load<TextAsset>(path).text;
    }

    private static T[] loadArr<T>(string path)
    {
        T[] arr = null;
        // arr is passed by ref so the call can set it; if the call does not set it, null is
        // returned.
        DataManager.MySetValueFromSimpleJSON(typeof(T), ref arr, loadText(path));
        return arr;
    }

    private void loadData()
    {
        GlobalValues.GameValues.EquipmentDataArr = loadArr<EquipmentData>("Data/EquipmentData");
        GlobalValues.GameValues.DressingDataArr = loadArr<DressingData>("Data/DressingData");
        GlobalValues.GameValues.EquipBugDataArr = loadArr<EquipBugData>("Data/EquipBugData");
        GlobalValues.GameValues.AVGDataArr = loadArr<AVGData>("Data/AVGData");
        GlobalValues.GameValues.AchievementData = JsonUtility.FromJson<AchievementData>(loadText("Data/AchievementData"));
        GlobalValues.GameValues.DressingBGList = JsonUtility.FromJson<List<string>>(loadText("Data/DressingBGList"));
        GlobalValues.GameValues.DressingFaceDict = JsonUtility.FromJson<Dictionary<string, string>>(loadText("Data/DressingFaceDict"));
        GlobalValues.GameValues.DressingBugDict = JsonUtility.FromJson<Dictionary<int, string>>(loadText("Data/DressingBugDict"));

        // Keys are lower-cased asset names, so the lookup below uses "uitext"; two assets whose
        // names differ only in case would make ToDictionary throw on the duplicate key.
        GlobalValues.GameObjs.TextTableResLoadDic = Resources.LoadAll<TextAsset>("TextTables").ToDictionary(x => x.name.ToLower(), x => JsonUtility.FromJson<TextTable>(x.text));
        GlobalValues.GameObjs.UITextTable = GlobalValues.GameObjs.TextTableResLoadDic["uitext"];
        // Lower-cased as well, so a sprite lookup such as "eq_" plus an ID must use lower-case
        // text.
        GlobalValues.GameObjs.SprResLoadDic = Resources.LoadAll<Sprite>("Sprites").ToDictionary(x => x.name.ToLower(), x => x);

        DialogueDatabase database = JsonUtility.FromJson<DialogueDatabase>(loadText("DialogueDatabase"));
        // Clearing first leaves this database as the only one loaded after a scene reload.
        DialogueManager.databaseManager.Clear();
        DialogueManager.AddDatabase(database);
        GlobalValues.GameValues.ConversationTileDict = new Dictionary<string, string>();
        foreach (Conversation conversation in database.conversations)
        {
            // Maps the last slash-separated part of a title to the full title; for example,
            // "Main/Chapter1/Start" gives the key "Start". When two titles end alike, the later
            // conversation overwrites the earlier one.
            GlobalValues.GameValues.ConversationTileDict[conversation.Title.Split('/').Last()] = conversation.Title;
        }

        // One list per EquipmentType_ENUM value, in enum order, each holding the IDs of that
        // type's outfits; index 0 holds the HEAD IDs and index 2 the WEAR IDs. InitGame sizes
        // HasEquipmentWithTypeList from this list.
        GlobalValues.GameValues.DressingWithTypeList = Enum.GetValues(typeof(GlobalValues.GAME_PARAMETER.EquipmentType_ENUM)).Cast<GlobalValues.GAME_PARAMETER.EquipmentType_ENUM>()
            .Select(type => GlobalValues.GameValues.EquipmentDataArr.Where(x => x.Type == type).Select(x => x.ID).ToList()).ToList();
        // Entry 0 is "Clear All", so the camera effects start at index 1, each named as its
        // ToString shows it; the listed non-effect behaviours are left out.
        GlobalValues.GameValues.DressingEFList = new List<string> { "Clear All" };
        GlobalValues.GameValues.DressingEFList.AddRange(Camera.main.GetComponents<Behaviour>().Select(x => x.ToString())
            .Where(x => !GlobalValues.SYSTEM_PARAMETER.CAMERA_NONE_EFFECT_COMPONENT.Contains(x)));
    }

    /// <summary>Joins what the scene's controls and the dialogue tell the game.</summary>
    private void joinSceneEvents()
    {
        GlobalValues.GameObjs.DialogueSystemObj.GetComponent<DialogueSystemEvents>().conversationEvents.onConversationLine.AddListener(subtitle =>
        {
            // Keeps the entry of the line now shown, for code that reads NowDialogueEntry.
            GlobalValues.GameValues.NowDialogueEntry = subtitle.dialogueEntry;
            // Each new line lets a held Ctrl schedule its continue once more.
            GlobalValues.GameValues.CouldFastForward = true;
        });
        GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.ToggleFastForward].GetComponent<Toggle>().onValueChanged.AddListener(isOn =>
        {
            // Only stores the toggle state.
            GlobalValues.GameValues.BtnFastForwardOn = isOn;
        });
        // The screenshot button hides the talk frame, and the show-talk button brings it back,
        // both through setAVGScreenClose.
        GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Btn_screenshot].GetComponent<Button>().onClick.AddListener(() => setAVGScreenClose(true));
        GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Btn_FromScreenToShowAVGTalk].GetComponent<Button>().onClick.AddListener(() => setAVGScreenClose(false));
    }

    /// <summary>Screenshot mode hides the talk frame and shows the button that brings it back.</summary>
    private static void setAVGScreenClose(bool isClose)
    {
        GlobalValues.GameValues.IsAVGScreenClose = isClose;
        Doozy.Engine.UI.UIView talkFrame = GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.MenuAndTalkFrame].GetComponent<Doozy.Engine.UI.UIView>();
        if (isClose)
        {
            talkFrame.Hide(false);
        }
        else
        {
            talkFrame.Show(false);
        }
        // The button that brings the frame back is active only while the frame is closed.
        GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Btn_FromScreenToShowAVGTalk].SetActive(isClose);
    }

    /// <summary>
    /// Builds the game from PlayerData: owned outfits by type, the worn items chosen, stats from
    /// their bases with the worn equipment's added, and the outfits and bug images shown.
    /// </summary>
    public static void InitGame()
    {
        PlayerData playerData = GlobalValues.GameValues.PlayerData;
        // False while the equip calls below run, and set true again at the end.
        GlobalValues.GameValues.IsInitFinish = false;
        // A fresh empty list for each type, with the same count as DressingWithTypeList, so a
        // second call rebuilds ownership rather than appending to it.
        GlobalValues.GameValues.HasEquipmentWithTypeList = GlobalValues.GameValues.DressingWithTypeList.Select(x => new List<int>()).ToList();
        foreach (PlayerHasEquipItemUnit unit in playerData.HasEquipmentList)
        {
            // Each owned ID goes into the list for its type, found through EquipmentDataArr; for
            // example, an owned BODY outfit goes to index 1.
            GlobalValues.GameValues.HasEquipmentWithTypeList[(int)GlobalFuncs.CheckEquipmentType(unit.ID)].Add(unit.ID);
        }
        // A copy, so changing the panel's choice does not change EquipNowList.
        GlobalValues.GameValues.EquipmentPanelLastChooseIDList = new List<int>(playerData.EquipNowList);
        // Stats restart from their bases before the equips add onto them, so calling InitGame
        // again does not count the worn items twice; for example, StrengthBase 10 and a head item
        // with Strength 3 give Strength 13 each time.
        playerData.Strength = playerData.StrengthBase;
        playerData.Drive = playerData.DriveBase;
        playerData.Calculation = playerData.CalculationBase;
        playerData.Performance = playerData.PerformanceBase;

        // EquipNowList is indexed by enum value, so it needs an entry for each type, four in all;
        // only HEAD, BODY and LIMBS go through an Equip call here.
        new HeadEquipment().Equip(playerData, playerData.EquipNowList[(int)GlobalValues.GAME_PARAMETER.EquipmentType_ENUM.HEAD]);
        new BodyEquipment().Equip(playerData, playerData.EquipNowList[(int)GlobalValues.GAME_PARAMETER.EquipmentType_ENUM.BODY]);
        new LimbsEquipment().Equip(playerData, playerData.EquipNowList[(int)GlobalValues.GAME_PARAMETER.EquipmentType_ENUM.LIMBS]);
        foreach (int id in playerData.EquipNowList)
        {
            // Sets each worn outfit's image on Aino for its type.
            GlobalFuncs.EquipSurface(id);
        }
        // Runs after EquipSurface, so the body and wear images end up as the variant for the
        // current bug level.
        GlobalFuncs.CheckEquipBug(playerData.EquipNowList[(int)GlobalValues.GAME_PARAMETER.EquipmentType_ENUM.BODY],
            playerData.EquipNowList[(int)GlobalValues.GAME_PARAMETER.EquipmentType_ENUM.WEAR]);
        GlobalValues.GameValues.IsInitFinish = true;
    }

    /// <summary>The in-game texts in the current language.</summary>
    public static void UILang()
    {
        SetUIText(uiRoot);
    }

    /// <summary>Each text under root whose object name is a UIText field shows that field.</summary>
    public static void SetUIText(GameObject root)
    {
        // A stored language, or the system default when none is stored.
        string language = GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE);
        // The true argument includes texts on inactive objects, so hidden panels are translated
        // too.
        foreach (TextMeshProUGUI text in root.GetComponentsInChildren<TextMeshProUGUI>(true))
        {
            // Texts whose object name is not a field of the table are left unchanged.
            if (GlobalValues.GameObjs.UITextTable.HasField(text.name))
            {
                text.text = GlobalValues.GameObjs.UITextTable.GetFieldTextForLanguage(text.name, language);
            }
        }
    }
}
