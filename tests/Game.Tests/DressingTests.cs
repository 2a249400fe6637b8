/*
 * Checks the dressing room: outfit lists by type with their pages and lock state, trying outfits
 * on the character, and the background, bug, effect and face panels with their execute and reset
 * buttons. The constructor opens the room before each test, so every test starts inside it.
 * Effects reads the enabled flag of every behaviour on the main camera in component order, so its
 * arrays compare the three camera effects by position. Several tests switch to another tab and
 * back to make a list rebuild after they change data.
 */
using System.Linq;
using Doozy.Engine.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DressingTests : GameTest
{
    /// <summary>
    /// Prefix of the WEAR unit paths; append the unit index to it.
    /// </summary>
    const string Wear = "Panel_WEAR/Units/Unit";

    public DressingTests()
    {
        Click("BtnDressing");
    }

    static bool[] Effects() { return Camera.main.GetComponents<MonoBehaviour>().Select(x => x.enabled).ToArray(); }

    [Fact]
    public void EnteringTurnsEffectsOffAndListsOutfitsLockedOnesAsUnknown()
    {
        // Entering turns all three camera effects off. The HEAD list has two outfits, so its third
        // unit is hidden, and the first unit is not clickable.
        Assert.Equal(new[] { false, false, false }, Effects());
        Assert.Equal(new[] { "Ribbon", "Cap" }, new[] { 0, 1 }.Select(i => Text("Panel_HEAD/Units/Unit" + i + "/textMesh_name")));
        Assert.False(Host.Find("Panel_HEAD/Units/Unit2").activeSelf);
        Assert.False(Get<Button>("Panel_HEAD/Units/Unit0").interactable);

        // The third WEAR unit is listed as ????, yet clicking it still fills slot 2 of the worn
        // list and shows its sprite.
        Click("Label_WEAR");
        Assert.Equal(new[] { "Coat", "Apron", "????", "Scarf" }, Enumerable.Range(0, 4).Select(i => Text(Wear + i + "/textMesh_name")));
        Click(Wear + "2");
        Assert.Equal(3001, Player.EquipNowList[2]);
        Assert.Equal("eq_3001", SpriteOf("Aino/WEAR"));

        // Of the first two BODY units, only the second shows its Set mark.
        Click("Label_BODY");
        Assert.True(Host.Find("Panel_BODY/Units/Unit1/textMesh_Set").activeSelf);
        Assert.False(Host.Find("Panel_BODY/Units/Unit0/textMesh_Set").activeSelf);
    }

    [Fact]
    public void TheListOpensAtTheWornOutfitsPage()
    {
        // With 3005 both worn and last chosen in slot 2, the WEAR list opens on the page that
        // holds it, with 3005 as that page's first unit.
        Player.EquipNowList[2] = 3005;
        GlobalValues.GameValues.EquipmentPanelLastChooseIDList[2] = 3005;
        Click("Label_WEAR");
        Assert.Equal(2, Get<DressingPanel>("Panel_WEAR").GetNowPage());
        Assert.Equal("Vest", Text(Wear + "0/textMesh_name"));
    }

    [Fact]
    public void ChoosingAnOutfitShowsItAndEnablesExecuteOnlyWhenItDiffersFromWhatIsWorn()
    {
        // Choosing an outfit that differs from the worn one puts it on, enables execute, and makes
        // its own unit unclickable.
        Click("Label_WEAR");
        Click("Panel_WEAR/BtnNextPage");
        Click(Wear + "0");
        Assert.Equal("eq_3005", SpriteOf("Aino/WEAR"));
        Assert.Equal(3005, Player.EquipNowList[2]);
        Assert.True(Get<Button>("EquipmentBtnExecute").interactable);
        Assert.False(Get<Button>(Wear + "0").interactable);

        // When the clicked outfit matches the worn one, execute stays disabled. At Bugs 50 the
        // WEAR and BODY sprites both switch to their _bug versions.
        Click("Panel_WEAR/BtnPreviousPage");
        Player.EquipNowList[2] = 3002;
        Player.Bugs = 50;
        Click(Wear + "1");
        Assert.False(Get<Button>("EquipmentBtnExecute").interactable);
        Assert.Equal("eq_3002_bug", SpriteOf("Aino/WEAR"));
        Assert.Equal("eq_2001_bug", SpriteOf("Aino/BODY"));
    }

    [Fact]
    public void BackgroundsTurnByPageExecuteAndReset()
    {
        // Paging shows each page's background at once. Reset goes back to the first background
        // without moving the page, so execute afterwards applies that page's background, bg_02_01.
        Click("DressingBGPanel/BtnNextPage");
        Assert.Equal("bg_01_02", SpriteOf("Dressing_BG"));
        Click("DressingBGPanel/BtnNextPage");
        Assert.Equal("BG_02_01", Text("DressingBGPanel/Units/Unit0/TextMesh_Name"));
        Click("BtnResetBG");
        Assert.Equal("bg_01_01", SpriteOf("Dressing_BG"));
        Click("BtnDressingBGExecute");
        Assert.Equal("bg_02_01", SpriteOf("Dressing_BG"));
    }

    [Fact]
    public void BugStylesSetBugsAndResetSetsAHundred()
    {
        // The second bug page sets Bugs to 50 and switches the BODY sprite to its bug version.
        // Reset sets Bugs to 100 and the normal sprites return.
        Click("DressingBugPanel/BtnNextPage");
        Assert.Equal(50, Player.Bugs);
        Assert.Equal("eq_2001_bug", SpriteOf("Aino/BODY"));
        Click("BtnResetBug");
        Assert.Equal(100, Player.Bugs);
        Assert.Equal("eq_3001", SpriteOf("Aino/WEAR"));
    }

    [Fact]
    public void EffectsToggleOneByOneAndClearAllOrResetTurnsThemOff()
    {
        // The first page is Clear All, and each later page holds one camera effect in component
        // order. Execute toggles the page's effect, so running it twice on the second effect turns
        // that effect on and off again.
        Assert.Equal("Clear All", Text("DressingEFPanel/Units/Unit0/TextMesh_Name"));
        Click("DressingEFPanel/BtnNextPage");
        Assert.Equal("Blur_Bloom", Text("DressingEFPanel/Units/Unit0/TextMesh_Name"));
        Click("BtnDressingEFExecute");
        Assert.Equal(new[] { true, false, false }, Effects());
        Click("DressingEFPanel/BtnNextPage");
        Click("BtnDressingEFExecute");
        Assert.Equal(new[] { true, true, false }, Effects());
        Click("BtnDressingEFExecute");
        Assert.Equal(new[] { true, false, false }, Effects());
        Click("BtnResetEF");
        Assert.Equal(new[] { false, false, false }, Effects());

        // Execute on Clear All turns every effect off while the camera itself stays enabled.
        Click("BtnDressingEFExecute");
        Click("DressingEFPanel/BtnPreviousPage");
        Click("DressingEFPanel/BtnPreviousPage");
        Click("BtnDressingEFExecute");
        Assert.Equal(new[] { false, false, false }, Effects());
        Assert.True(Camera.main.enabled);
    }

    [Fact]
    public void FacesPlayOnTheLayersThatHoldThemAndResetPlaysTheFirstOnes()
    {
        // PlayingState takes a layer index. Executing a face changes only the layer that holds it:
        // the first face sets layer 0, and Blush sets layer 1. Reset plays the first animation on
        // each layer.
        var aino = Get<Animator>("Aino");
        Click("DressingFacePanel/BtnNextPage");
        Click("BtnDressingFaceExecute");
        Assert.Equal(new[] { "AN_1002_1", "AN_2001_0" }, new[] { 0, 1 }.Select(aino.PlayingState));
        for (int i = 0; i < 3; i++) Click("DressingFacePanel/BtnNextPage");
        Assert.Equal("Blush", Text("DressingFacePanel/Units/Unit0/TextMesh_Name"));
        Click("BtnDressingFaceExecute");
        Assert.Equal(new[] { "AN_1002_1", "AN_2002_0" }, new[] { 0, 1 }.Select(aino.PlayingState));
        Click("BtnResetFace");
        Assert.Equal(new[] { "AN_1001_1", "AN_2001_0" }, new[] { 0, 1 }.Select(aino.PlayingState));
    }

    [Fact]
    public void TheChosenTabIsTheOnlyOneNotInteractable()
    {
        // The Labels children are the tabs in order. LIMBS is the fourth and is the only one not
        // interactable.
        Click("Label_LIMBS");
        Assert.Equal(new[] { true, true, true, false }, Host.Find("Labels").transform.Cast<Transform>().Select(t => t.GetComponent<Button>().interactable));
        Assert.True(Host.Find("Panel_LIMBS").activeSelf);
    }

    [Fact]
    public void ExitKeepsOnlyTheDigitalEffectForADigitalPlayerAndShowsTheStartMenu()
    {
        // Waits out the view animation so the start menu is hidden before the exit shows it again.
        Wait(UIView.AnimationTime);
        Assert.True(Get<UIView>("StartMenu").IsHidden);
        foreach (var effect in Camera.main.GetComponents<MonoBehaviour>()) effect.enabled = true;
        // With every effect on and a digital player, exiting keeps only the third effect, leaves
        // dressing mode, and hides the room.
        Player.IsDigital = true;
        Click("BtnDressingExit");
        Assert.Equal(new[] { false, false, true }, Effects());
        Assert.False(GlobalValues.GameValues.IsDressing);
        Assert.False(Get<UIView>("StartMenu").IsHidden);
        Assert.False(Host.Find("DressingRoom").activeSelf);
    }

    [Fact]
    public void AnOutfitIsUnknownUntilOneAVGOfItsConditionIsSeenAndABadConditionKeepsItsName()
    {
        // Removing AVG 3 from the seen list turns the fourth WEAR outfit back to ????.
        Click("Label_WEAR");
        GlobalValues.GameValues.AchievementData.AVGList.Remove(3);
        Click("Label_HEAD");
        Click("Label_WEAR");
        Assert.Equal("????", Text(Wear + "3/textMesh_name"));

        // Adding AVG 7 shows the fourth outfit's name. The condition 5orX fails to parse, which
        // leaves the third outfit named and adds an error naming that condition.
        GlobalValues.GameValues.AchievementData.AVGList.Add(7);
        GlobalValues.GameValues.DressingDataArr[1].AVGList[0] = "5orX";
        Click("Label_HEAD");
        Click("Label_WEAR");
        Assert.Equal("Scarf", Text(Wear + "3/textMesh_name"));
        Assert.Equal("Cape", Text(Wear + "2/textMesh_name"));
        Assert.Contains("[ERROR]", SystemMessages);
        Assert.Contains("[5orX]", SystemMessages);
    }
}
