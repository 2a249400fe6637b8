/*
 * Holds the game's state as static fields on nested static classes, so every script reads and
 * writes the same values without passing an instance around. GameValues holds the running game;
 * GameInit's Awake fills it, and InitGame rebuilds it. GameObjs holds the scene objects, found by
 * the names in its enums. The remaining classes hold fixed settings, defaults and lists. Because
 * the fields are static, they outlive a scene load, so any value Awake does not reassign keeps its
 * value across a restart.
 */
using System;
using System.Collections.Generic;
using PixelCrushers;
using PixelCrushers.DialogueSystem;
using SimpleJSON;
using UnityEngine;

/// <summary>
/// The game's shared state: the running game's values, the scene objects, and the fixed parameters.
/// </summary>
public class GlobalValues
{
    public static class GameValues
    {
        /// <summary>A field, since the update classes take it by ref.</summary>
        public static PlayerData PlayerData;
        public static DataManager DataManager;
        public static Tutorial TutorialObj;
        public static AchievementData AchievementData;
        public static EquipmentData[] EquipmentDataArr;
        public static EquipBugData[] EquipBugDataArr;
        public static DressingData[] DressingDataArr;
        public static AVGData[] AVGDataArr;
        public static AVGData NowExecuteAVGData;
        public static DialogueEntry NowDialogueEntry;
        /// <summary>
        /// One entry per save slot, null for an empty slot.
        /// </summary>
        public static JSONNode[] SaveFileJSONNodeArr;
        /// <summary>
        /// The key is the last slash-separated part of a conversation title, and the value is the
        /// full title.
        /// </summary>
        public static Dictionary<string, string> ConversationTileDict = new Dictionary<string, string>();
        /// <summary>
        /// The outer index is an EquipmentType_ENUM value; each inner list holds the outfit IDs of
        /// that type.
        /// </summary>
        public static List<List<int>> DressingWithTypeList = new List<List<int>>();
        /// <summary>
        /// Same shape as DressingWithTypeList, but holding only the IDs the player owns.
        /// </summary>
        public static List<List<int>> HasEquipmentWithTypeList = new List<List<int>>();
        public static List<int> EquipmentPanelLastChooseIDList = new List<int>();
        public static List<string> DressingBGList = new List<string>();
        public static List<string> DressingEFList = new List<string>();
        public static Dictionary<int, string> DressingBugDict = new Dictionary<int, string>();
        public static Dictionary<string, string> DressingFaceDict = new Dictionary<string, string>();
        public static string NowBGMName = "BGM_Main";
        public static int BtnSaveIndex;
        public static int BtnLoadIndex;
        public static int ChosenDressingBGIndex;
        public static int ChosenDressingBugIndex;
        public static int ChosenDressingEFIndex;
        public static int ChosenDressingFaceIndex;
        public static float LoadingPercent;
        public static float LoadingPercent1;
        public static float LoadingPercent2;
        /// <summary>
        /// False while InitGame applies equipment, and true once it finishes.
        /// </summary>
        public static bool IsInitFinish;
        public static bool isGameStart;
        public static bool IsDressing;
        public static bool IsInAVG;
        public static bool IsInTutorial;
        public static bool IsInPlayerTypeNameMode;
        public static bool IsAlbumMood;
        public static bool IsFastForward;
        public static bool IsAVGScreenClose;
        public static bool IsAVGSetting;
        public static bool IsAVGLog;
        public static bool PlayerHasThisAVG;
        public static bool KeyCtrlFastForwardOn;
        public static bool BtnFastForwardOn;
        /// <summary>
        /// Starts true, and each new dialogue line sets it true again.
        /// </summary>
        public static bool CouldFastForward = true;
        public static bool IsGoodEndAnimating;
        public static bool IsGoodEndAnimeEnd;
        public static bool isCouldBtnTutorialClick = true;
        public static bool IsR18;
        public static bool IsLog;
        public static bool IsConversationTest;
        public static bool IsSkipOP;
        public static bool IsGoodEndTest;
        public static bool IsCheckFile;
    }

    /// <summary>Scene objects, each dictionary naming the objects of one part of the UI.</summary>
    public static class GameObjs
    {
        /// <summary>
        /// Each enum name must equal the name of a scene object, since the dictionaries are built
        /// by searching for these names; renaming either side leaves a null entry.
        /// </summary>
        public enum MainPanelObjsDict_ENUM { BtnSetting, OPBlock, Panel_Confirm_Ending_Game }
        public enum SettingPanelObjsDict_ENUM { BtnSetting }
        /// <summary>
        /// GameInit reads a Doozy UIView on MenuAndTalkFrame, a Button on Btn_screenshot and
        /// Btn_FromScreenToShowAVGTalk, and a Toggle on ToggleFastForward, so these objects must
        /// carry those components.
        /// </summary>
        public enum AVGPanelObjsDict_ENUM { Text_Talk, StandStandardDialogueUI, ToggleAuto, ToggleFastForward, Btn_screenshot, MenuAndTalkFrame, Btn_FromScreenToShowAVGTalk }
        /// <summary>
        /// Aino needs a child named after each EquipmentType_ENUM value, each with an Image, for
        /// setting the outfit images.
        /// </summary>
        public enum DressingObjsDict_ENUM { DressingPanel, Dressing_BG, Aino }
        public enum EquipmentPanelObjsDict_ENUM { EquipmentBtnExecute, EquipmentRobotBody }
        public enum SavePanelObjsDict_ENUM { SavePanel, SaveBtnExecute }
        public enum LoadPanelObjsDict_ENUM { LoadPanel, LoadAnimation }
        public enum MsgBoxObjsDict_ENUM { SettingYesOrNo }
        public enum TutorialObjsDict_ENUM { Panel_Tutorial, TalkFrame, BtnContinue, DialogueUI }

        /// <summary>
        /// Filled in GameInit's Awake, and null until then.
        /// </summary>
        public static Dictionary<MainPanelObjsDict_ENUM, GameObject> MainPanelObjsDict;
        public static Dictionary<SettingPanelObjsDict_ENUM, GameObject> SettingPanelObjsDict;
        public static Dictionary<AVGPanelObjsDict_ENUM, GameObject> AVGPanelObjsDict;
        public static Dictionary<DressingObjsDict_ENUM, GameObject> DressingObjsDict;
        public static Dictionary<EquipmentPanelObjsDict_ENUM, GameObject> EquipmentPanelObjsDict;
        public static Dictionary<SavePanelObjsDict_ENUM, GameObject> SavePanelObjsDict;
        public static Dictionary<LoadPanelObjsDict_ENUM, GameObject> LoadPanelObjsDict;
        public static Dictionary<MsgBoxObjsDict_ENUM, GameObject> MsgBoxObjsDict;
        public static Dictionary<TutorialObjsDict_ENUM, GameObject> TutorialObjsDict;

        /// <summary>
        /// Found by name under the root in Awake, and null if no object has that name.
        /// </summary>
        public static GameObject StartMenuObj;
        public static GameObject StartMenuLoadPanelObj;
        public static GameObject StartMenuLoadConfirmPanelObj;
        public static GameObject GodModeObj;
        public static GameObject DialogueSystemObj;
        public static GameObject SystemMsgScrollViewObj;

        /// <summary>Keys are lower-case resource names.</summary>
        public static Dictionary<string, Sprite> SprResLoadDic = new Dictionary<string, Sprite>();
        /// <summary>
        /// Also keyed by lower-cased asset name.
        /// </summary>
        public static Dictionary<string, TextTable> TextTableResLoadDic = new Dictionary<string, TextTable>();
        /// <summary>
        /// The "uitext" table, taken out of TextTableResLoadDic for the UI texts.
        /// </summary>
        public static TextTable UITextTable;
    }

    public static class SYSTEM_PARAMETER
    {
        public enum SYSTEM_MSG_ENUM { NOTHING, ERROR }
        /// <summary>Camera behaviours that are not effects, as their ToString() shows them.</summary>
        public static readonly List<string> CAMERA_NONE_EFFECT_COMPONENT = new List<string> { "Main Camera (UnityEngine.Camera)" };
        /// <summary>The effects a digital player keeps on.</summary>
        public static readonly List<string> CAMERA_EFFECT_DIGITAL_COMPONENT = new List<string> { "Main Camera (CameraFilterPack_TV_Vcr)" };
    }

    public static class SETTING_PARAMETER
    {
        /// <summary>
        /// Each name is also the PlayerPrefs key its setting is stored under, so renaming one loses
        /// the stored value; TALK_CPS defaults to the middle entry of DEFAULT_TALK_SPEED_RANGE_ARR,
        /// which is 50.
        /// </summary>
        public enum GET_VALUE_ENUM { LANGUAGE, RESOLUTION_INDEX, TALK_FRAME_ALPHA, TALK_SPEED, TALK_CPS, VOLUME_ALL, VOLUME_BGM, VOLUME_SOUND, AUTO_WAIT_SPEED }
        /// <summary>
        /// GetDefaultLanguage returns one of these codes.
        /// </summary>
        public static readonly List<string> LanguageList = new List<string> { "en", "zh-TW" };
        /// <summary>
        /// Width and height pairs; a stored RESOLUTION_INDEX selects one of them.
        /// </summary>
        public static readonly List<(int, int)> ResolutionList = new List<(int, int)> { (1280, 720), (1600, 900), (1920, 1080) };
        /// <summary>
        /// Index 2 of ResolutionList, which is 1920 by 1080.
        /// </summary>
        public const int DEFAULT_RESOLUTION_INDEX = 2;
        public const float DEFAULT_TALK_FRAME_ALPHA = 0.8f;
        /// <summary>The talk speed slider's place between the slowest and fastest characters a second.</summary>
        public const float DEFAULT_TALK_SPEED = 0.5f;
        /// <summary>Slowest, default and fastest characters a second.</summary>
        public static readonly float[] DEFAULT_TALK_SPEED_RANGE_ARR = { 10f, 50f, 90f };
        public const float DEFAULT_VOLUME_ALL = 1f;
        /// <summary>
        /// Volumes run as fractions of full, where 1 is full volume; BGM and sound start at half.
        /// </summary>
        public const float DEFAULT_VOLUME_BGM = 0.5f;
        public const float DEFAULT_VOLUME_SOUND = 0.5f;
        public const float DEFAULT_AUTO_WAIT_SPEED = 1f;
    }

    public static class GAME_PARAMETER
    {
        /// <summary>
        /// These values are used as positions: EquipNowList and both WithTypeList lists are indexed
        /// by them, with HEAD 0, BODY 1, WEAR 2 and LIMBS 3, so reordering changes which saved item
        /// sits in which slot.
        /// </summary>
        public enum EquipmentType_ENUM { HEAD, BODY, WEAR, LIMBS }
        public enum ItemDataType_ENUM { EQUIPMENT_DATAS }
    }

    public static class EQUIPMENT_PARAMETER
    {
        /// <summary>Outfits whose unit shows the set mark.</summary>
        public static readonly List<int> SPECIAL_BODY_LIST = new List<int> { 2002 };
    }

    public static class AVG_PARAMETER
    {
        public const float AVG_FAST_FORWARD = 5f;
    }

    public static class GeneralValues
    {
        /// <summary>
        /// PLUS adds an item's stats to the player's, and MINUS subtracts them, in ItemSetAttr.
        /// </summary>
        public enum ValueSet_ENUM { PLUS, MINUS }
    }

    public static class VarForGodMode
    {
        /// <summary>
        /// The types whose members the god mode panel lists, apart from those named in
        /// CanNotSetVarArr.
        /// </summary>
        public static readonly Type[] ClassType = { typeof(PlayerData), typeof(GameValues) };
        /// <summary>Members the god mode panel does not offer: the worn list and the game's loaded data.</summary>
        public static readonly List<string> CanNotSetVarArr = new List<string> {
            "EquipNowList", "HasTutorialList", "PlayerData", "DataManager", "TutorialObj", "AchievementData", "EquipmentDataArr",
            "EquipBugDataArr", "DressingDataArr", "AVGDataArr", "NowExecuteAVGData", "NowDialogueEntry", "SaveFileJSONNodeArr",
            "ConversationTileDict", "DressingWithTypeList", "HasEquipmentWithTypeList", "EquipmentPanelLastChooseIDList",
            "DressingBGList", "DressingEFList", "DressingBugDict", "DressingFaceDict" };
    }
}
