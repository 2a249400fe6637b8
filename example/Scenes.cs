// The host's scenes, as the Unity editor would hold them: the logo scene and the in-game scene
// with the objects that the game's scripts and the GlobalValues.GameObjs enums name. Persistent
// listeners stand for the wiring made in the inspector.
using System;
using System.Linq;
using Doozy.Engine;
using Doozy.Engine.UI;
using PixelCrushers;
using PixelCrushers.DialogueSystem;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// CreateListParent takes its page size from custom_create_units.Length, so this sets how many
    /// save or load slots a page shows.
    /// </summary>
    public const int SaveUnitsPerPage = 10;
    /// <summary>
    /// Each dressing panel shows four outfit units a page.
    /// </summary>
    public const int DressingUnitsPerPage = 4;

    /// <summary>
    /// Maps each scene name to the method that builds it. This must run before LoadScene names
    /// either scene, as Program does.
    /// </summary>
    public static void Register()
    {
        SceneManager.builders["Logo"] = BuildLogo;
        SceneManager.builders["InGame"] = BuildInGame;
    }

    /// <summary>
    /// The object is parented only when a parent is given, and the listed components are added in
    /// the order given.
    /// </summary>
    static GameObject Obj(string name, GameObject parent, params Type[] components)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform);
        foreach (var type in components) go.AddComponent(type);
        return go;
    }

    /// <summary>
    /// Returns the same object so that the call can wrap Obj inline.
    /// </summary>
    static GameObject Hidden(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    static TextMeshProUGUI Label(string name, GameObject parent, string text = "")
    {
        var label = Obj(name, parent).AddComponent<TextMeshProUGUI>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// A Button already among the listed components is reused instead of a second one being added.
    /// Callers get the Button back and reach the object through its gameObject.
    /// </summary>
    static Button Btn(string name, GameObject parent, params Type[] components)
    {
        var go = Obj(name, parent, components);
        return go.GetComponent<Button>() ?? go.AddComponent<Button>();
    }

    static void BuildLogo()
    {
        var logo = Obj("Logo", null, typeof(LoadingPercent));
        // The logo's LoadingPercent is given its Percent label as NumberObj.
        logo.GetComponent<LoadingPercent>().NumberObj = Label("Percent", logo).gameObject;
    }

    static void BuildInGame()
    {
        // Every in-game object sits under this root. The click handlers rely on that when they
        // find panels such as "SettingPanel" by name at run time.
        var root = Obj("InGame", null, typeof(GameInit), typeof(UpdateManager));

        var camera = Obj("Main Camera", root, typeof(Camera), typeof(CameraFilterPack_Blur_Bloom), typeof(CameraFilterPack_FX_Glitch1), typeof(CameraFilterPack_TV_Vcr));
        camera.tag = "MainCamera";
        Obj("BGM", root, typeof(AudioSource));
        Obj("DialogueSystemObj", root, typeof(DialogueSystemEvents), typeof(MyLuaFunctions));
        Obj("TestConversation", root, typeof(TestConversation)).GetComponent<TestConversation>().isPublished = true;

        var aino = Obj("Aino", root, typeof(Animator));
        var animator = aino.GetComponent<Animator>();
        animator.AddLayer("AN_1001_1", "AN_1002_1", "AN_1003_1");
        animator.AddLayer("AN_2001_0", "AN_2002_0");
        // Aino gets one child for each EquipmentType_ENUM name, each with an Image, named exactly
        // after the enum value.
        foreach (var type in Enum.GetNames(typeof(GlobalValues.GAME_PARAMETER.EquipmentType_ENUM))) Obj(type, aino, typeof(Image));

        BuildMainPanel(root);
        BuildAVGPanel(root);
        BuildSettingPanel(root);
        BuildStartMenu(root);
        BuildDressingRoom(root);
        // BuildTutorial finds DialogueSystemObj under the root, so it must run after that object
        // has been made above.
        BuildTutorial(root);
        MsgBox("SettingYesOrNo", root);

        var godMode = Obj("GodModeObj", root, typeof(CanvasGroup));
        // The panel is hidden by its alpha and made unclickable without being deactivated, so it
        // stays active.
        godMode.GetComponent<CanvasGroup>().alpha = 0f;
        godMode.GetComponent<CanvasGroup>().blocksRaycasts = false;
        var parameterPanel = Obj("SetParameterPanel", godMode, typeof(SetParameterPanel)).GetComponent<SetParameterPanel>();
        parameterPanel.content = Obj("Content", parameterPanel.gameObject).transform;
        // The template stays hidden; setAllData clones it under Content and activates each clone.
        // It has both a Button and BtnSetParameter, so every clone can be clicked.
        var template = Hidden(Obj("UnitTemplate", parameterPanel.gameObject, typeof(Button), typeof(BtnSetParameter)));
        template.GetComponent<BtnSetParameter>().parameterNameText = Obj("text_parameterNameAndNowValue", template, typeof(Text));
        template.GetComponent<BtnSetParameter>().parameterInputField = Obj("InputField_value", template, typeof(InputField));
        parameterPanel.unit_template = template;

        var messages = Obj("SystemMsgScrollView", root, typeof(ScrollRect));
        messages.GetComponent<ScrollRect>().content = Obj("Content", messages, typeof(Text)).transform as RectTransform;

        var result = Hidden(Obj("ResultPanel", root));
        Label("ResultText", result, "The End");
        var events = Obj("GameEvents", root);
        // Each listener reacts to one named game event: GoodEndResult shows the result panel, and
        // CloseSystemPanel hides SettingPanel, which is found when the event arrives.
        Listen(events, "GoodEndResult", () => result.SetActive(true));
        Listen(events, "CloseSystemPanel", () => root.transform.Find("SettingPanel").gameObject.SetActive(false));
    }

    static void Listen(GameObject events, string gameEvent, UnityEngine.Events.UnityAction action)
    {
        // Each call adds its own listener component, so GameEvents holds one listener for each
        // event name.
        var listener = events.AddComponent<GameEventListener>();
        listener.GameEvent = gameEvent;
        listener.Event.AddPersistentListener(action);
    }

    static GameObject MsgBox(string name, GameObject parent)
    {
        // The box starts hidden, and BtnArr holds the yes button first and the no button second.
        var box = Hidden(Obj(name, parent, typeof(MsgBoxGetButton), typeof(UIView)));
        var msgBox = box.GetComponent<MsgBoxGetButton>();
        msgBox.BtnArr = new[] { Btn("BtnYes", box), Btn("BtnNo", box) };
        msgBox.MessageText = Label("MessageText", box);
        return box;
    }

    static void BuildMainPanel(GameObject root)
    {
        var main = Obj("MainPanel", root, typeof(UIView));
        var setting = Obj("BtnSetting", main, typeof(Toggle), typeof(CanvasGroup));
        // The settings panel follows the toggle's state. It is looked up at click time, so it can
        // be built after this panel.
        setting.GetComponent<Toggle>().onValueChanged.AddPersistentListener(isOn => root.transform.Find("SettingPanel").gameObject.SetActive(isOn));
        Obj("OPBlock", main);
        var confirm = Hidden(Obj("Panel_Confirm_Ending_Game", main, typeof(UIView)));
        Label("QuitConfirm", confirm);
        Btn("BtnNo", confirm).onClick.AddPersistentListener(() => confirm.SetActive(false));
        var tutorial = Btn("BtnTutorial", main, typeof(BtnExecuteTutorial)).GetComponent<BtnExecuteTutorial>();
        // Key "101" is also the first entry in the tutorial's TutorialIDArr.
        tutorial.TutorialKey = "101";
        tutorial.IsCheckHasTutorialList = true;
        Label("BtnTutorialText", tutorial.gameObject);
        // Each AVG button makes a new AVGManager and runs the AVGDataArr entry with ID 1 or 2. The
        // message "AVG:\n" is shown before the title, and the end action does nothing.
        foreach (var avg in new[] { 1, 2 })
            Btn("BtnAVG" + avg, main).onClick.AddPersistentListener(() => new AVGManager().AVGExecute(
                Array.Find(GlobalValues.GameValues.AVGDataArr, x => x.ID == avg), tra => { }, "AVG:\n", true));
    }

    static void BuildAVGPanel(GameObject root)
    {
        var avgPanel = Obj("AVGPanel", root);
        var frame = Obj("MenuAndTalkFrame", avgPanel, typeof(UIView), typeof(CanvasGroup));
        var ui = Btn("StandStandardDialogueUI", frame, typeof(StandardDialogueUI));
        var dialogueUI = ui.GetComponent<StandardDialogueUI>();
        // A click on the dialogue UI moves its conversation on.
        ui.onClick.AddPersistentListener(dialogueUI.OnContinueConversation);
        var speaker = Obj("Text_Name", ui.gameObject, typeof(Text)).GetComponent<Text>();
        var talk = Label("Text_Talk", ui.gameObject);
        talk.gameObject.AddComponent<TextMeshProTypewriterEffect>();
        // The NPC and PC subtitle panels share one speaker Text and one talk label, so whichever
        // panel speaks writes to the same two fields.
        dialogueUI.subtitlePanels = new[] { "PanelNPC", "PanelPC" }.Select(name =>
        {
            var panel = Obj(name, ui.gameObject, typeof(SharedTextSubtitlePanel)).GetComponent<SharedTextSubtitlePanel>();
            panel.panel = panel.transform as RectTransform;
            panel.portraitName = new UITextField { uiText = speaker };
            panel.subtitleText = new UITextField { textMeshProUGUI = talk };
            return (StandardUISubtitlePanel)panel;
        }).ToArray();
        var toggles = Obj("Toggles", frame);
        Obj("ToggleAuto", toggles, typeof(Toggle));
        Obj("ToggleFastForward", toggles, typeof(Toggle));
        Btn("Btn_screenshot", frame);
        Hidden(Btn("Btn_FromScreenToShowAVGTalk", avgPanel).gameObject);
    }

    /// <summary>A paged list whose units are made here; its page buttons turn its pages.</summary>
    static T PagedList<T>(string name, GameObject parent, int units, Func<GameObject, GameObject> makeUnit) where T : CreateListParent
    {
        // is_custom and is_page make CreateListParent page through custom_create_units, with the
        // page size equal to units. makeUnit gets an empty "UnitN" under "Units" and returns the
        // unit to keep. The page buttons call PreviousPage and NextPage, which stay within
        // 1..pages.
        var go = Obj(name, parent, typeof(T));
        var list = go.GetComponent<T>();
        list.is_custom = true;
        list.is_page = true;
        list.one_row_nums = units;
        var row = Obj("Units", go);
        list.custom_create_units = Enumerable.Range(0, units).Select(i => makeUnit(Obj("Unit" + i, row))).ToArray();
        Btn("BtnPreviousPage", go).onClick.AddPersistentListener(list.PreviousPage);
        Btn("BtnNextPage", go).onClick.AddPersistentListener(list.NextPage);
        return list;
    }

    /// <summary>
    /// The number and name labels match CreateListParent's text keys, so each row's text lands in
    /// them. textmesh_noData is reached only through an "active_textmesh_noData" key.
    /// </summary>
    static GameObject SlotUnit(GameObject unit, Type script)
    {
        unit.AddComponent<Button>();
        unit.AddComponent(script);
        Label("TextmeshNotChangeFont_number", unit);
        Label("TextmeshNotChangeFont_name", unit);
        Label("textmesh_noData", unit);
        return unit;
    }

    static void BuildSettingPanel(GameObject root)
    {
        var setting = Hidden(Obj("SettingPanel", root, typeof(UIView)));
        Btn("BtnSetting", setting).onClick.AddPersistentListener(() =>
        {
            // The panel's own close button also turns the main panel's toggle off, so the toggle
            // and the panel stay in step.
            root.transform.Find("MainPanel/BtnSetting").GetComponent<Toggle>().isOn = false;
            setting.SetActive(false);
        });
        // The save page is the one visible at first; the load page and the other settings start
        // hidden.
        var save = PagedList<SavePanel>("SavePanel", setting, SaveUnitsPerPage, unit => SlotUnit(unit, typeof(BtnSaveUnit))).gameObject;
        Btn("SaveBtnExecute", setting, typeof(BtnSaveExecute));
        var load = Hidden(PagedList<LoadPanel>("LoadPanel", setting, SaveUnitsPerPage, unit => SlotUnit(unit, typeof(BtnLoadUnit))).gameObject);
        Hidden(Obj("LoadAnimation", setting));
        var other = Hidden(Obj("SettingOtherPanel", setting, typeof(SettingOtherPanel))).GetComponent<SettingOtherPanel>();
        // One tab a page: save, load or the other settings.
        var tabs = new[] { save, load, other.gameObject };
        // Tab names come from the page objects, giving TabSavePanel, TabLoadPanel and
        // TabSettingOtherPanel. A click leaves only its own page active.
        foreach (var tab in tabs)
            Btn("Tab" + tab.name, setting).onClick.AddPersistentListener(() => { foreach (var t in tabs) t.SetActive(t == tab); });

        other.LanguageDropdown = Obj("LanguageDropdown", other.gameObject, typeof(Dropdown)).GetComponent<Dropdown>();
        other.LanguageDropdown.options = GlobalValues.SETTING_PARAMETER.LanguageList.Select(x => new Dropdown.OptionData(x)).ToList();
        other.ResolutionDropdown = Obj("ResolutionDropdown", other.gameObject, typeof(Dropdown)).GetComponent<Dropdown>();
        // Each resolution pair is shown as width x height, so (1920, 1080) appears as "1920x1080".
        other.ResolutionDropdown.options = GlobalValues.SETTING_PARAMETER.ResolutionList.Select(x => new Dropdown.OptionData(x.Item1 + "x" + x.Item2)).ToList();
        // Only the maximum is set: AutoWaitSlider reaches 5, and every other slider reaches 1.
        Slider MakeSlider(string name, float max) { var s = Obj(name, other.gameObject, typeof(Slider)).GetComponent<Slider>(); s.maxValue = max; return s; }
        other.TalkFrameAlphaSlider = MakeSlider("TalkFrameAlphaSlider", 1f);
        other.TalkSpeedSlider = MakeSlider("TalkSpeedSlider", 1f);
        other.VolumeAllSlider = MakeSlider("VolumeAllSlider", 1f);
        other.VolumeBGMSlider = MakeSlider("VolumeBGMSlider", 1f);
        other.VolumeSoundSlider = MakeSlider("VolumeSoundSlider", 1f);
        other.AutoWaitSlider = MakeSlider("AutoWaitSlider", 5f);
        Btn("BtnSettingReset", setting, typeof(BtnSettingReset)).GetComponent<BtnSettingReset>().panel = other;
        Btn("BtnRestart", setting, typeof(BtnRestart));
    }

    static void BuildStartMenu(GameObject root)
    {
        var menu = Obj("StartMenu", root, typeof(UIView), typeof(StartMenuInit));
        var loadPanel = PagedList<LoadPanel>("StartMenuLoadPanel", menu, SaveUnitsPerPage, unit =>
        {
            // Units in this list are marked as loading from the start menu, unlike the settings
            // panel's load list.
            SlotUnit(unit, typeof(BtnLoadUnit)).GetComponent<BtnLoadUnit>().isFromStartMenu = true;
            return unit;
        }).gameObject;
        // The UIView is added after the list is built; BtnLoad activates the object first and then
        // shows the view.
        Hidden(loadPanel).AddComponent<UIView>();
        Btn("BtnClose", loadPanel).onClick.AddPersistentListener(() => loadPanel.SetActive(false));
        MsgBox("StartMenuLoadConfirmPanel", menu);

        var load = Btn("BtnLoad", menu);
        load.onClick.AddPersistentListener(() =>
        {
            loadPanel.SetActive(true);
            loadPanel.GetComponent<UIView>().Show(false);
        });
        Label("BtnLoadText", load.gameObject);
        var dressing = Btn("BtnDressing", menu, typeof(BtnDressingFromStartMenu));
        dressing.onClick.AddPersistentListener(() =>
        {
            // The menu's view is hidden and the dressing room is found by name, activated and then
            // shown.
            menu.GetComponent<UIView>().Hide(false);
            var room = root.transform.Find("DressingRoom").gameObject;
            room.SetActive(true);
            room.GetComponent<UIView>().Show(false);
        });
        Label("BtnDressingText", dressing.gameObject);
    }

    static void BuildDressingRoom(GameObject root)
    {
        var room = Hidden(Obj("DressingRoom", root, typeof(UIView)));
        Obj("Dressing_BG", room, typeof(Image)).GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/bg_01_01");
        var panels = Obj("DressingPanel", room);
        var labels = Obj("Labels", room);
        var types = Enum.GetNames(typeof(GlobalValues.GAME_PARAMETER.EquipmentType_ENUM));
        foreach (var type in types)
        {
            // Each equipment type gets its own paged panel of four outfit units. Only the first
            // type's panel starts active, and its label starts non-interactable to mark it as
            // current.
            var panel = PagedList<DressingPanel>("Panel_" + type, panels, DressingUnitsPerPage, unit =>
            {
                unit.AddComponent<Button>();
                unit.AddComponent<BtnDressingUnit>();
                Label("textMesh_name", unit);
                Label("textMesh_Set", unit, "SET");
                return unit;
            }).gameObject;
            if (type != types[0]) panel.SetActive(false);
            var label = Btn("Label_" + type, labels, typeof(BtnDressingLabel));
            label.interactable = type != types[0];
            label.onClick.AddPersistentListener(() =>
            {
                // A label click leaves only its own panel active among the DressingPanel children.
                foreach (Transform other in panels.transform) other.gameObject.SetActive(other.gameObject == panel);
            });
            Label("Label_" + type + "Text", label.gameObject, type);
        }
        // A single unit with a TextMesh_Name label, which is one of CreateListParent's text keys.
        GameObject NameUnit(GameObject unit) { Label("TextMesh_Name", unit); return unit; }
        Btn("BtnDressingBGExecute", PagedList<DressingBGPanel>("DressingBGPanel", room, 1, NameUnit).gameObject, typeof(BtnDressingBGExecute));
        // The background panel is found again by path because the PagedList result above was only
        // used inline.
        Btn("BtnResetBG", room.transform.Find("DressingBGPanel").gameObject, typeof(BtnResetBG));
        Btn("BtnResetBug", PagedList<DressingBugPanel>("DressingBugPanel", room, 1, NameUnit).gameObject, typeof(BtnResetBug));
        var ef = PagedList<DressingEFPanel>("DressingEFPanel", room, 1, NameUnit).gameObject;
        Btn("BtnDressingEFExecute", ef, typeof(BtnDressingEFExecute));
        Btn("BtnResetEF", ef, typeof(BtnResetEF));
        var face = PagedList<DressingFacePanel>("DressingFacePanel", room, 1, NameUnit).gameObject;
        Btn("BtnDressingFaceExecute", face, typeof(BtnDressingFaceExecute));
        Btn("BtnResetFace", face, typeof(BtnResetFace));

        var equipment = Obj("EquipmentPanel", room);
        // The equipment execute button starts non-interactable.
        Btn("EquipmentBtnExecute", equipment).interactable = false;
        var body = Obj("EquipmentRobotBody", equipment);
        foreach (var type in types) Label(type, body, type);

        var exit = Btn("BtnDressingExit", room, typeof(BtnDressingExit));
        // The two exit listeners run in the order added: the view is hidden first, then the room
        // is deactivated.
        exit.onClick.AddPersistentListener(() => room.GetComponent<UIView>().Hide(true));
        exit.onClick.AddPersistentListener(() => room.SetActive(false));
        Label("BtnExitText", exit.gameObject);
    }

    static void BuildTutorial(GameObject root)
    {
        var tutorial = Hidden(Obj("Panel_Tutorial", root));
        Obj("TalkFrame", tutorial);
        var ui = Obj("DialogueUI", tutorial, typeof(StandardDialogueUI));
        var panel = Obj("TutorialSubtitle", ui, typeof(StandardUISubtitlePanel)).GetComponent<StandardUISubtitlePanel>();
        panel.panel = panel.transform as RectTransform;
        panel.portraitName = new UITextField { textMeshProUGUI = Label("TutorialName", ui) };
        panel.subtitleText = new UITextField { textMeshProUGUI = Label("TutorialText", ui) };
        ui.GetComponent<StandardDialogueUI>().subtitlePanels = new[] { panel };
        var next = Btn("BtnContinue", tutorial, typeof(Image), typeof(TutorialBtnContinue));
        // Tutorial keys "101" and "102"; the main panel's tutorial button uses "101".
        next.GetComponent<TutorialBtnContinue>().TutorialIDArr = new[] { "101", "102" };
        next.onClick.AddPersistentListener(next.GetComponent<TutorialBtnContinue>().OnBtn);
        // The tutorial panel is hidden whenever the dialogue system reports the end of a
        // conversation.
        root.transform.Find("DialogueSystemObj").GetComponent<DialogueSystemEvents>().conversationEvents.onConversationEnd
            .AddPersistentListener(tra => tutorial.SetActive(false));
    }
}
