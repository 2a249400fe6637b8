/*
 * Tests the parameter panel that pressing Q opens, one unit per settable member, each with an
 * input field for the value. SetMember types a value into a unit's field and clicks the unit, so
 * every change goes through the panel's own parsing and shows up in its messages. Besides members
 * of each type, the tests cover how the equipment and job lists are rebuilt and how equipping
 * moves stats.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GodModeTests : GameTest
{
    public GodModeTests()
    {
        Input.Press(KeyCode.Q);
        Engine.Frame();
    }

    static void SetMember(string name, string value)
    {
        Host.Set("UnitTemplate[" + name + "]/InputField_value", value);
        Click("UnitTemplate[" + name + "]");
    }

    [Fact]
    public void ThePanelListsEachSettableMemberWithItsValue()
    {
        // Each unit's label holds the member name. The worn-equipment list and the player data
        // object itself are not offered.
        var names = Host.Find("SetParameterPanel/Content").transform.Cast<Transform>().Select(t => t.Find("text_parameterNameAndNowValue").GetComponent<Text>().text).ToList();
        Assert.Contains("Bugs", names);
        Assert.Contains("IsR18", names);
        Assert.DoesNotContain("EquipNowList", names);
        Assert.DoesNotContain("PlayerData", names);
        // A list shows its IDs joined by commas.
        Assert.Equal("1001,2001,3001,3002,4001", Get<InputField>("UnitTemplate[HasEquipmentList]/InputField_value").text);
    }

    [Fact]
    public void SettingMembersOfEachTypeChangesThemAndWhatIsShown()
    {
        // Setting Bugs also redraws the character, so at 42 the BODY sprite is the bug version.
        SetMember("Bugs", "42");
        Assert.Equal(42, Player.Bugs);
        Assert.Equal("eq_2001_bug", SpriteOf("Aino/BODY"));
        SetMember("LoadingPercent", "0.25");
        Assert.Equal(0.25f, GlobalValues.GameValues.LoadingPercent);
        SetMember("IsDigital", "true");
        Assert.True(Player.IsDigital);
        SetMember("Name", "Eve");
        Assert.Equal("Eve", Player.Name);
        // Duplicates are dropped, and the field shows the stored list.
        SetMember("HasAVGList", "1,1,2");
        Assert.Equal(new[] { 1, 2 }, Player.HasAVGList);
        SetMember("HasConceptList", "4,5");
        Assert.Equal(new[] { 4, 5 }, Player.HasConceptList);
        Assert.Equal("4,5", Get<InputField>("UnitTemplate[HasConceptList]/InputField_value").text);
        Assert.Contains("參數設定完畢", SystemMessages);
    }

    [Fact]
    public void ABadValueShowsTheErrorAndChangesNothing()
    {
        // A value that fails to parse leaves Bugs at its starting 100.
        SetMember("Bugs", "abc");
        Assert.Equal(100, Player.Bugs);
        Assert.Contains("你不能這樣設定參數", SystemMessages);
    }

    [Fact]
    public void TheEquipmentListIsRebuiltByTypeKeepingLevelsAndRestoredOnAnUnknownID()
    {
        // Setting the equipment list regroups it by type, with 1002 in the first list and 3002 in
        // the third. An ID already owned keeps its level (3), and a new one has level 1.
        Player.HasEquipmentList.Single(x => x.ID == 3002).LV = 3;
        SetMember("HasEquipmentList", "1002,3002");
        Assert.Equal(new[] { new[] { 1002 }, new int[0], new[] { 3002 }, new int[0] }, GlobalValues.GameValues.HasEquipmentWithTypeList.Select(x => x.ToArray()));
        Assert.Equal(new[] { 1, 3 }, Player.HasEquipmentList.Select(x => x.LV));

        // An unknown ID rejects the whole value, so the previous list and its grouping stay.
        SetMember("HasEquipmentList", "1001,9999");
        Assert.Equal(new[] { 1002, 3002 }, Player.HasEquipmentList.Select(x => x.ID));
        Assert.Equal(new[] { new[] { 1002 }, new int[0], new[] { 3002 }, new int[0] }, GlobalValues.GameValues.HasEquipmentWithTypeList.Select(x => x.ToArray()));
        Assert.Contains("[ERROR] ID[9999]", SystemMessages);
        Assert.Contains("你不能這樣設定參數", SystemMessages);
    }

    [Fact]
    public void TheJobListGrows()
    {
        // The job list only grows: setting 5,6 and then 6,7 leaves 5, 6 and 7 in both lists.
        SetMember("HasJobUnitList", "5,6");
        SetMember("HasJobUnitList", "6,7");
        Assert.Equal(new[] { 5, 6, 7 }, Player.HasJobList);
        Assert.Equal(new[] { 5, 6, 7 }, Player.HasJobUnitList.Select(x => x.ID));
    }

    [Fact]
    public void EquippingAfterTheStartTakesTheOldItemsStatsOffAndPutsTheNewOnes()
    {
        // Strength is base 10 plus 1 for each of three worn items. Swapping head item 1001 for
        // 1002 adds 1 more, and the panel shows the new value, 14.
        Assert.Equal(10 + 1 + 1 + 1, Player.Strength);
        new HeadEquipment().Equip(Player, 1002);
        Assert.Equal(10 + 2 + 1 + 1, Player.Strength);
        Assert.Equal(1002, Player.EquipNowList[0]);
        Assert.Equal("14", Get<InputField>("UnitTemplate[Strength]/InputField_value").text);
        // Taking item 4002's stats off lowers strength from 14 to 12 and sets the other three
        // stats to the values shown.
        new ItemSetAttr().SetItemAttr(Player, GlobalValues.GAME_PARAMETER.ItemDataType_ENUM.EQUIPMENT_DATAS, 4002, GlobalValues.GeneralValues.ValueSet_ENUM.MINUS);
        Assert.Equal((12, 11, 10, 12), (Player.Strength, Player.Drive, Player.Calculation, Player.Performance));
    }
}
