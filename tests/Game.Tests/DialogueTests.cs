/*
 * Drives the dialogue features through the running scene by clicking buttons, running Lua through
 * the dialogue system, and checking which conversation runs, which line shows, and how player data
 * and system messages change. Each test starts from the fresh scene the base class builds, so no
 * conversation carries over from another test. Running reads the title of the conversation that
 * owns the current subtitle's entry, so it can only be read while a conversation is active.
 */
using System.Linq;
using MoonSharp.Interpreter;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DialogueTests : GameTest
{
    /// <summary>
    /// Looks up the current entry's conversation ID in the master database. It reads the current
    /// conversation state straight through, so call it only while a conversation runs.
    /// </summary>
    static string Running { get { return DialogueManager.MasterDatabase.GetConversation(DialogueManager.currentConversationState.subtitle.dialogueEntry.conversationID).Title; } }

    [Fact]
    public void TheTutorialButtonRunsItsTutorialOnce()
    {
        // The first click starts tutorial 101 and records it in the player's tutorial list. The
        // final click shows that a recorded tutorial does not start again.
        Click("BtnTutorial");
        Assert.Equal("Tutorial/101", Running);
        Assert.True(Host.Find("Panel_Tutorial").activeSelf);
        Assert.Equal("This is the dressing room button.", Text("TutorialText"));
        Assert.Contains("101", Player.HasTutorialList);

        // Each continue moves to the next line. The second continue ends the conversation and
        // hides the tutorial panel.
        Click("BtnContinue");
        Assert.Equal("Press it to change clothes.", Text("TutorialText"));
        Click("BtnContinue");
        Assert.False(DialogueManager.isConversationActive);
        Assert.False(Host.Find("Panel_Tutorial").activeSelf);
        Click("BtnTutorial");
        Assert.False(DialogueManager.isConversationActive);
    }

    [Fact]
    public void AnUnknownTutorialLogsItsErrorAndAnotherWaitsForTheRunningConversation()
    {
        // An ID with no tutorial conversation starts nothing and logs an error that names the ID
        // in brackets.
        GlobalValues.GameValues.TutorialObj.Execute("999");
        Assert.False(DialogueManager.isConversationActive);
        Assert.Contains(Debug.Lines, x => x.StartsWith("Error:") && x.Contains("[999]"));

        // While another conversation runs, a tutorial request neither interrupts it nor lets the
        // tutorial's continue button advance it. The tutorial starts only once that conversation
        // stops, and within 0.2 seconds of it.
        DialogueManager.StartConversation("Common");
        GlobalValues.GameValues.TutorialObj.Execute("102");
        Wait(0.3f);
        Assert.Equal("Common", Running);
        Get<TutorialBtnContinue>("BtnContinue").OnBtn();
        Assert.Equal("Common", Running);
        DialogueManager.StopConversation();
        Wait(0.2f);
        Assert.Equal("Tutorial/102", Running);
    }

    [Fact]
    public void TheLuaFunctionsReadAndChangeThePlayerWhileRegistered()
    {
        // Starts the first AVG so that the Lua calls below run while a conversation is active.
        Click("BtnAVG1");
        Lua.Run("SetTalk(\"hi\")");
        Assert.Equal("hi", DialogueLua.GetVariable("Talk"));
        // Bugs starts at 100. An unknown attribute reads as 0 and adds a system message naming the
        // conversation title and the entry ID 1.
        Assert.Equal(100.0, Lua.Run("return GetPlayerAttr(\"Bugs\")"));
        Assert.Equal(0.0, Lua.Run("return GetPlayerAttr(\"Nothing\")"));
        Assert.Contains("[AVG/Chapter1/1]裡的ID[1]", SystemMessages);
        GlobalValues.GameValues.IsR18 = true;
        Assert.True(Lua.IsTrue("CheckR18()"));

        // Changing an actor's name brings the talk frame back to full alpha, and the new name
        // shows on the next line.
        Get<CanvasGroup>("MenuAndTalkFrame").alpha = 0;
        Lua.Run("ChangeActorName(\"Player\", \"Eve\")");
        Assert.Equal(1f, Get<CanvasGroup>("MenuAndTalkFrame").alpha);
        Click("StandStandardDialogueUI");
        Assert.Equal("Eve", Get<Text>("Text_Name").text);

        // Once the component is disabled, calling any of the six names raises a script runtime
        // error.
        Get<MyLuaFunctions>("DialogueSystemObj").enabled = false;
        foreach (var name in new[] { "SetTalk", "GetPlayerAttr", "SetPlayerAttr", "HasID", "ChangeActorName", "CheckR18" })
            Assert.Throws<ScriptRuntimeException>(() => Lua.Run(name + "(\"Bugs\", \"1\")"));
    }

    [Fact]
    public void SetPlayerAttrAddsWithASignAndReplacesWithout()
    {
        Click("BtnAVG1");
        // A leading sign adds to the current value, so 100 + 5 = 105 and then 105 - 3 = 102. A
        // bare number replaces it, giving 4.
        Lua.Run("SetPlayerAttr(\"Bugs\", \"+5\")");
        Assert.Equal(105, Player.Bugs);
        Lua.Run("SetPlayerAttr(\"Bugs\", \"-3\")");
        Assert.Equal(102, Player.Bugs);
        Lua.Run("SetPlayerAttr(\"Bugs\", \"4\")");
        Assert.Equal(4, Player.Bugs);
        // A change to a base stat moves the derived stat by the same amount. Base 10 → 12 adds 2,
        // then 12 → 20 adds 8 more, giving strength + 10 in all.
        int strength = Player.Strength;
        Lua.Run("SetPlayerAttr(\"StrengthBase\", \"+2\")");
        Assert.Equal((12, strength + 2), (Player.StrengthBase, Player.Strength));
        Lua.Run("SetPlayerAttr(\"StrengthBase\", \"20\")");
        Assert.Equal((20, strength + 10), (Player.StrengthBase, Player.Strength));
        // For a string attribute the plus sign stays in the text, and a bool attribute is parsed
        // from its text.
        Lua.Run("SetPlayerAttr(\"Name\", \"+Eve\"); SetPlayerAttr(\"IsDigital\", \"true\")");
        Assert.Equal(("+Eve", true), (Player.Name, Player.IsDigital));
        // An unknown attribute changes nothing and adds a message naming it.
        Lua.Run("SetPlayerAttr(\"Nothing\", \"1\")");
        Assert.Contains("輸入錯的屬性:Nothing", SystemMessages);
    }

    [Fact]
    public void HasIDNeedsOneIDOfEveryGroup()
    {
        Click("BtnAVG1");
        // The condition splits on & into groups that must all hold. Each group splits on "or", in
        // any letter case, into IDs of which one is enough. With 3 and 7 owned, 3or4&7 holds,
        // 4or5&7 fails on its first group, and 3&8 fails on its second.
        Player.HasAVGList.AddRange(new[] { 3, 7 });
        Assert.True(Lua.IsTrue("HasID(\"HasAVGList\", \"3or4&7\")"));
        Assert.True(Lua.IsTrue("HasID(\"HasAVGList\", \"4OR3\")"));
        Assert.False(Lua.IsTrue("HasID(\"HasAVGList\", \"4or5&7\")"));
        Assert.False(Lua.IsTrue("HasID(\"HasAVGList\", \"3&8\")"));
        Assert.DoesNotContain("[ERROR]", SystemMessages);
        // A group that is not a number adds a format message naming the whole text. An unknown
        // list name adds a message naming that list.
        Lua.Run("HasID(\"HasAVGList\", \"3and4\")");
        Assert.Contains("輸入錯的格式:3and4", SystemMessages);
        Lua.Run("HasID(\"NoList\", \"3\")");
        Assert.Contains("HasID[第一格]輸入錯的屬性:NoList", SystemMessages);
    }

    [Fact]
    public void HidingThePanelThatDoesNotOwnTheSharedTextLeavesIt()
    {
        // The second line belongs to the player: the NPC panel hides, but the shared talk text
        // stays active and shows the line. That line's script sets Talk to morning.
        Click("BtnAVG1");
        Assert.Equal("Good morning.", Text("Text_Talk"));
        Click("StandStandardDialogueUI");
        Assert.Equal("Morning!", Text("Text_Talk"));
        Assert.True(Host.Find("Text_Talk").activeSelf);
        Assert.False(Host.Find("PanelNPC").activeSelf);
        Assert.Equal("morning", DialogueLua.GetVariable("Talk"));
        Click("StandStandardDialogueUI");
        Assert.Equal("Let us go.", NowLine);
        // The last click ends the AVG: the game leaves AVG mode, records ID 1 as seen, and empties
        // the talk text.
        Click("StandStandardDialogueUI");
        Assert.False(GlobalValues.GameValues.IsInAVG);
        Assert.Contains(1, Player.HasAVGList);
        Assert.Equal("", Text("Text_Talk"));
    }

    [Fact]
    public void AComparisonAndAVariableDecideWhetherALineShows()
    {
        // A line guarded by a Bugs comparison shows at 100. At 110 it is skipped and the
        // conversation ends, so there is no current line.
        foreach (var (bugs, line) in new[] { (100, "My eyes flicker."), (110, null) })
        {
            Player.Bugs = bugs;
            Click("BtnAVG2");
            Click("StandStandardDialogueUI");
            Assert.Equal(line, NowLine);
            DialogueManager.StopConversation();
        }
        // With AVG 1 already seen, the line after the second click depends on the Talk value set
        // just before it: morning gives one line, evening gives another.
        Player.HasAVGList.Add(1);
        foreach (var (talk, line) in new[] { ("morning", "You look tired."), ("evening", "Let us go.") })
        {
            Click("BtnAVG1");
            Click("StandStandardDialogueUI");
            Lua.Run("SetTalk(\"" + talk + "\")");
            Click("StandStandardDialogueUI");
            Assert.Equal(line, NowLine);
            DialogueManager.StopConversation();
        }
    }

    [Fact]
    public void TestModeRunsTheTestTitleASecondAfterTheStartOfAnUnpublishedBuild()
    {
        // A copy of the database with an extra conversation, used to check where test mode loads
        // it.
        var database = JsonUtility.FromJson<DialogueDatabase>(Resources.Load<TextAsset>("DialogueDatabase").text);
        database.conversations.Add(new Conversation { id = 9, Title = "Other/Common" });
        // In a published build, test mode starts nothing even after 1.1 seconds and leaves the
        // master database without the extra conversation.
        var published = Host.Find("TestConversation").AddComponent<TestConversation>();
        published.isPublished = true;
        published.IsTest = true;
        published.TestTitle = "Common";
        published.TestDatabase = database;
        Wait(1.1f);
        Assert.False(DialogueManager.isConversationActive);
        Assert.Null(DialogueManager.MasterDatabase.GetConversation("Other/Common"));
        // In an unpublished build the test title starts about a second after start: nothing has
        // started at 0.9 seconds and it runs by 1.1. The short title 2 runs AVG/Chapter2/2. Each
        // run logs the extra conversation's title.
        foreach (var title in new[] { "Common", "2" })
        {
            StartGame();
            var test = Host.Find("TestConversation").AddComponent<TestConversation>();
            test.IsTest = true;
            test.TestTitle = title;
            test.TestDatabase = database;
            Wait(0.9f);
            Assert.False(DialogueManager.isConversationActive);
            Wait(0.2f);
            Assert.Equal(title == "Common" ? "Common" : "AVG/Chapter2/2", Running);
            Assert.Contains(Debug.Lines, x => x.Contains("[Other/Common]"));
            DialogueManager.StopConversation();
        }
        // Test mode reports the AVG it ran to the system messages.
        Assert.Contains("測試模式下的AVG:\nAVG/Chapter2/2", SystemMessages);
    }
}
