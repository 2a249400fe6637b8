/*
 * Tests start-up: the logo scene loading the game scene, what game init fills, the start menu
 * texts in the set language, and the log written on quit.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void TheLogoLoadsTheGameWhichGameInitFills()
    {
        // The switch takes more than three frames: the logo scene is still active after three
        // frames and the game scene after six.
        SceneManager.LoadScene("Logo");
        GameObject.Find("Logo").GetComponent<LoadingPercent>().LogoToInGame();
        Engine.Frames(3);
        Assert.Equal("Logo", SceneManager.activeScene);
        Engine.Frames(3);
        Assert.Equal("InGame", SceneManager.activeScene);

        // After init, the object tables hold their buttons and panels, the text and dressing
        // tables are loaded, all 150 save entries are empty, and owned equipment is grouped by
        // type.
        var objs = GlobalValues.GameObjs.MainPanelObjsDict;
        Assert.Equal("MainPanel", objs[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting].transform.parent.name);
        Assert.Equal("SettingPanel", GlobalValues.GameObjs.SettingPanelObjsDict[GlobalValues.GameObjs.SettingPanelObjsDict_ENUM.BtnSetting].transform.parent.name);
        Assert.False(GlobalValues.GameObjs.StartMenuLoadPanelObj.activeSelf);
        Assert.Equal("Ribbon", GlobalValues.GameObjs.TextTableResLoadDic["equipmentinfo"].GetFieldTextForLanguage("1001_name", "en"));
        Assert.Equal("AVG/Chapter1/1", GlobalValues.GameValues.ConversationTileDict["1"]);
        Assert.Equal(new[] { 2, 3, 5, 2 }, GlobalValues.GameValues.DressingWithTypeList.Select(x => x.Count));
        Assert.Equal(new[] { "Clear All", "Main Camera (CameraFilterPack_Blur_Bloom)", "Main Camera (CameraFilterPack_FX_Glitch1)", "Main Camera (CameraFilterPack_TV_Vcr)" },
            GlobalValues.GameValues.DressingEFList);
        Assert.Equal(150, GlobalValues.GameValues.SaveFileJSONNodeArr.Length);
        Assert.All(GlobalValues.GameValues.SaveFileJSONNodeArr, Assert.Null);
        Assert.Equal(new[] { new[] { 1001 }, new[] { 2001 }, new[] { 3001, 3002 }, new[] { 4001 } }, GlobalValues.GameValues.HasEquipmentWithTypeList.Select(x => x.ToArray()));
        Assert.Equal("eq_2001", SpriteOf("Aino/BODY"));
        Assert.True(GlobalValues.GameValues.IsInitFinish);
    }

    [Fact]
    public void TheStartMenuShowsTheTextsOfTheCurrentLanguage()
    {
        GlobalFuncs.SetSettingValue(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE, "zh-TW");
        StartGame();
        Assert.Equal("讀取", Text("BtnLoad/BtnLoadText"));
        Assert.Equal("教學", Text("BtnTutorial/BtnTutorialText"));
    }

    [Fact]
    public void QuittingWritesTheSystemMessagesToTheLogWhenLogging()
    {
        // With logging on, quitting writes one log file that holds each message on its own line,
        // with errors prefixed.
        GlobalFuncs.SystemMsgAddWords("a message", GlobalValues.SYSTEM_PARAMETER.SYSTEM_MSG_ENUM.NOTHING);
        GlobalFuncs.SystemMsgAddWords("a fault", GlobalValues.SYSTEM_PARAMETER.SYSTEM_MSG_ENUM.ERROR);
        Engine.Quit();
        string log = File.ReadAllText(Directory.GetFiles(dataPath, "Log_*.file").Single());
        Assert.Equal("a message\n[ERROR] a fault\n", log);

        // With logging off, quitting writes nothing, so the deleted folder is not created again.
        GlobalValues.GameValues.IsLog = false;
        Directory.Delete(dataPath, true);
        Engine.Quit();
        Assert.False(Directory.Exists(dataPath));
    }
}
