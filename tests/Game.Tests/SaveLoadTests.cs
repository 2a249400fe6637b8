/*
 * Tests the save and load lists and the flows that load a save. WriteSave puts a JSON save file in
 * the per-test data folder, and the test then calls StartGame so the scene reads it.
 * SaveThenChange saves through the data manager and then alters the player, so a working load
 * shows the saved values again. Unit 0 is the auto save, and from unit 1 on the slot number is one
 * less than the unit index: unit 3 is slot 2, file Save_2.
 */
using System.IO;
using System.Linq;
using Doozy.Engine.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SaveLoadTests : GameTest
{
    const string Slot = "SavePanel/Units/Unit";

    void WriteSave(string file, string json)
    {
        // Creates the save folder if it is not there yet.
        Directory.CreateDirectory(Path.Combine(dataPath, "SaveFile"));
        File.WriteAllText(Path.Combine(dataPath, "SaveFile", file), json);
    }

    [Fact]
    public void TheSaveListNumbersItsSlotsOverPagesAndShowsDates()
    {
        WriteSave("Save_0", "[{\"Date\":\"2026/01/02 03:04:05\"}]");
        StartGame();
        Click("MainPanel/BtnSetting");
        // Ten units per page. The first page opens with AUTO, so the second page starts at No.009.
        Assert.Equal(new[] { "AUTO", "No.000", "No.001" }, Enumerable.Range(0, 3).Select(i => Text(Slot + i + "/TextmeshNotChangeFont_number")));
        Assert.Equal("2026/01/02 03:04:05", Text(Slot + "1/TextmeshNotChangeFont_name"));
        Assert.True(Host.Find(Slot + "2/textmesh_noData").activeSelf);
        // The auto slot is not clickable in the save list.
        Assert.False(Click(Slot + "0"));

        Click("SavePanel/BtnNextPage");
        Assert.Equal("No.009", Text(Slot + "0/TextmeshNotChangeFont_number"));
        Assert.True(Get<Button>(Slot + "0").interactable);
        // Paging stops at the last page. Its last unit is No.148, so the list has 150 entries
        // counting auto.
        for (int i = 0; i < 9; i++) Click("SavePanel/BtnNextPage");
        Assert.Equal(new[] { "No.099", "No.100" }, Enumerable.Range(0, 2).Select(i => Text(Slot + i + "/TextmeshNotChangeFont_number")));
        for (int i = 0; i < 9; i++) Click("SavePanel/BtnNextPage");
        Assert.Equal("No.148", Text(Slot + "9/TextmeshNotChangeFont_number"));
    }

    [Fact]
    public void SavingAsksFirstAndNoWritesNothing()
    {
        string file = Path.Combine(dataPath, "SaveFile", "Save_2");
        Click("MainPanel/BtnSetting");
        // Unit 3 asks to save to slot 2. No closes the dialog after its animation and writes
        // nothing.
        Click(Slot + "3");
        Assert.Equal("Save to slot 2?", Text("SettingYesOrNo/MessageText"));
        Click("SettingYesOrNo/BtnNo");
        Wait(UIView.AnimationTime);
        Assert.False(Host.Find("SettingYesOrNo").activeSelf);
        Assert.False(File.Exists(file));

        Player.Bugs = 70;
        Click(Slot + "3");
        // Yes writes a one-element JSON array of the player data, and the slot then shows that
        // save's date.
        Click("SettingYesOrNo/BtnYes");
        var saved = JsonUtility.FromJson<PlayerData[]>(File.ReadAllText(file)).Single();
        Assert.Equal(70, saved.Bugs);
        Assert.Equal(saved.Date, Text(Slot + "3/TextmeshNotChangeFont_name"));
    }

    [Fact]
    public void QuickSaveWritesTheChosenSlotAndHidingTheListDisablesIt()
    {
        Click("MainPanel/BtnSetting");
        // Declining still leaves the slot chosen, so execute saves to it without asking again.
        Click(Slot + "6");
        Click("SettingYesOrNo/BtnNo");
        Click("SaveBtnExecute");
        Assert.True(File.Exists(Path.Combine(dataPath, "SaveFile", "Save_5")));
        Assert.NotNull(Text(Slot + "6/TextmeshNotChangeFont_name"));

        // Switching to the load tab disables save execute.
        Click("TabLoadPanel");
        Assert.False(Get<Button>("SaveBtnExecute").interactable);
    }

    /// <summary>Saves slot 2 with Bugs 50 and the apron worn, then changes both.</summary>
    void SaveThenChange()
    {
        Player.Bugs = 50;
        Player.EquipNowList[2] = 3002;
        // Index 3 is slot 2, matching the unit numbering of the lists.
        GlobalValues.GameValues.BtnSaveIndex = 3;
        GlobalValues.GameValues.DataManager.Save(false);
        Player.Bugs = 100;
        Player.EquipNowList[2] = 3001;
    }

    [Fact]
    public void LoadingFromTheStartMenuBringsTheSaveBackAndClosesTheMenu()
    {
        SaveThenChange();
        Click("BtnLoad");
        // A slot with no save is not clickable in the load list.
        Assert.False(Click("StartMenuLoadPanel/Units/Unit4"));
        Click("StartMenuLoadPanel/Units/Unit3");
        Assert.Equal("Load slot 2?", Text("StartMenuLoadConfirmPanel/MessageText"));
        Click("StartMenuLoadConfirmPanel/BtnYes");
        Wait(UIView.AnimationTime);

        // Loading brings back Bugs and the worn outfit, hides both menus, plays the main BGM, and
        // makes the settings button usable and fully visible.
        Assert.Equal(50, Player.Bugs);
        Assert.Equal("eq_3002_bug", SpriteOf("Aino/WEAR"));
        Assert.True(Get<UIView>("StartMenu").IsHidden);
        Assert.True(Get<UIView>("StartMenuLoadPanel").IsHidden);
        Assert.Equal("BGM_Main", Get<AudioSource>("BGM").clip.name);
        Assert.True(Get<AudioSource>("BGM").isPlaying);
        Assert.True(Get<Toggle>("MainPanel/BtnSetting").interactable);
        Assert.Equal(1f, Get<CanvasGroup>("MainPanel/BtnSetting").alpha);
    }

    [Fact]
    public void LoadingInGameClosesThroughTheSettingsButton()
    {
        SaveThenChange();
        Click("MainPanel/BtnSetting");
        Click("TabLoadPanel");
        Click("LoadPanel/Units/Unit3");
        Click("SettingYesOrNo/BtnYes");
        // Loading from the settings panel closes it and turns the settings toggle off.
        Assert.Equal(50, Player.Bugs);
        Assert.False(Host.Find("SettingPanel").activeSelf);
        Assert.False(Get<Toggle>("MainPanel/BtnSetting").isOn);
    }

    [Fact]
    public void ALoadedSaveRebuildsOwnedEquipmentAndAddsTheWornStatsOnce()
    {
        // The saved Strength of 999 is not used. Strength is rebuilt as base 20 plus each worn
        // item's bonus, 2 + 3 + 2. Owned equipment is regrouped by type in saved order, including
        // 4001, which is not worn.
        WriteSave("Save_auto", "[{\"Bugs\":100,\"StrengthBase\":20,\"Strength\":999,\"DriveBase\":5,\"CalculationBase\":5,\"PerformanceBase\":5," +
            "\"EquipNowList\":[1002,2003,3001,4002],\"HasEquipmentList\":[{\"ID\":1002},{\"ID\":2003},{\"ID\":3001},{\"ID\":4002},{\"ID\":4001}]}]");
        StartGame();
        Click("BtnLoad");
        Click("StartMenuLoadPanel/Units/Unit0");
        Click("StartMenuLoadConfirmPanel/BtnYes");

        Assert.Equal(new[] { new[] { 1002 }, new[] { 2003 }, new[] { 3001 }, new[] { 4002, 4001 } }, GlobalValues.GameValues.HasEquipmentWithTypeList.Select(x => x.ToArray()));
        Assert.Equal(20 + 2 + 3 + 2, Player.Strength);
        Assert.Equal(5 + 1, Player.Drive);
        Assert.Equal(5 + 2, Player.Calculation);
        Assert.Equal(5 + 3, Player.Performance);
        Assert.Equal("eq_1002", SpriteOf("Aino/HEAD"));
    }
}
