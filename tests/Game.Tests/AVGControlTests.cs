/*
 * Drives the game's AVG (dialogue) screens and its global keys and mouse through the test host.
 * Each test clicks a control by name or queues input with Press, Hold or ReleaseMouse, then
 * advances with Engine.Frame, Engine.Frames or Wait, and checks Time.timeScale,
 * GlobalValues.GameValues flags, the visibility of named objects and the current dialogue line. A
 * Press or ReleaseMouse only counts for the next frame, so a test repeats it before each frame
 * that must see it, while Hold stays in force until it is released.
 */
using Doozy.Engine.UI;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AVGControlTests : GameTest
{
    /// <summary>
    /// Looked up again on every access, so it always reflects the current Text_Talk object.
    /// </summary>
    static TextMeshProTypewriterEffect Typewriter { get { return Get<TextMeshProTypewriterEffect>("Text_Talk"); } }

    [Fact]
    public void HoldingCtrlInASeenAVGFastForwardsUntilReleasedUnlessTheToggleIsOn()
    {
        Click("BtnAVG1");
        Input.Hold(KeyCode.LeftControl, true);
        Engine.Frame();
        Assert.Equal(GlobalValues.AVG_PARAMETER.AVG_FAST_FORWARD, Time.timeScale);
        Engine.Frames(2);
        Assert.Equal("Morning!", NowLine);
        Input.Hold(KeyCode.LeftControl, false);
        Engine.Frame();
        Assert.Equal(1f, Time.timeScale);

        // With the toggle on, fast-forward stays in force even though Ctrl is no longer held, and
        // two frames carry the conversation to its end.
        Click("ToggleFastForward");
        Assert.True(GlobalValues.GameValues.BtnFastForwardOn);
        Engine.Frame();
        Assert.Equal(GlobalValues.AVG_PARAMETER.AVG_FAST_FORWARD, Time.timeScale);
        Engine.Frames(2);
        Assert.False(DialogueManager.isConversationActive);
    }

    [Fact]
    public void CtrlDoesNothingInAnAVGNotYetSeenAndLeavesTheTypewriterEnabled()
    {
        Click("BtnAVG2");
        // The typewriter is switched off by hand first, so the final check shows it was turned
        // back on during the wait rather than merely staying on.
        Typewriter.enabled = false;
        Input.Hold(KeyCode.RightControl, true);
        Wait(0.3f);
        Input.Hold(KeyCode.RightControl, false);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Typewriter.enabled);
        Assert.Equal("Something is wrong with me.", NowLine);
        Assert.Equal(90, Player.Bugs);
    }

    [Fact]
    public void RightClickHidesTheTalkFrameAndASecondOneShowsIt()
    {
        Click("BtnAVG1");
        // Button 1 is the right mouse button; the wait lets the hide animation finish before
        // IsHidden is read.
        Input.ReleaseMouse(1);
        Engine.Frame();
        Wait(UIView.AnimationTime);
        Assert.True(GlobalValues.GameValues.IsAVGScreenClose);
        Assert.True(Get<UIView>("MenuAndTalkFrame").IsHidden);
        Assert.False(Host.CanClick(Host.Find("StandStandardDialogueUI")));
        Input.ReleaseMouse(1);
        Engine.Frame();
        Assert.False(GlobalValues.GameValues.IsAVGScreenClose);
        Assert.False(Get<UIView>("MenuAndTalkFrame").IsHidden);
        Assert.False(Host.Find("Btn_FromScreenToShowAVGTalk").activeSelf);
    }

    [Fact]
    public void DuringTheGoodEndAClickOrEscapeGoesToTheResultOtherwiseEscapeAsksToQuit()
    {
        // Both skip inputs start from the same state; ResultPanel is deactivated each round, so
        // finding it active afterwards shows that the input reopened it.
        foreach (var skip in new[] { "click", "escape" })
        {
            GlobalValues.GameValues.IsGoodEndAnimating = GlobalValues.GameValues.IsGoodEndAnimeEnd = true;
            Host.Find("ResultPanel").SetActive(false);
            Engine.Frame();
            Assert.False(Host.Find("MainPanel/BtnSetting").activeSelf);
            if (skip == "click") Input.ReleaseMouse(0); else Input.Press(KeyCode.Escape);
            Engine.Frame();
            Assert.True(Host.Find("ResultPanel").activeSelf);
            Assert.False(GlobalValues.GameValues.IsGoodEndAnimating);
            Assert.False(Host.Find("Panel_Confirm_Ending_Game").activeSelf);
        }
        // The loop leaves IsGoodEndAnimating false, so this Escape takes the normal path and opens
        // the quit confirmation.
        Input.Press(KeyCode.Escape);
        Engine.Frame();
        Assert.True(Host.Find("Panel_Confirm_Ending_Game").activeInHierarchy);
    }

    [Fact]
    public void QShowsTheGodModePanelWithFreshValuesAndQAgainHidesIt()
    {
        // Bugs is set before Q, so the field showing "33" shows that the panel reads its values
        // when it opens.
        Player.Bugs = 33;
        Input.Press(KeyCode.Q);
        Engine.Frame();
        Assert.Equal((1f, true), (Get<CanvasGroup>("GodModeObj").alpha, Get<CanvasGroup>("GodModeObj").blocksRaycasts));
        Assert.Equal("33", Get<InputField>("UnitTemplate[Bugs]/InputField_value").text);
        Input.Press(KeyCode.Q);
        Engine.Frame();
        Assert.Equal(0f, Get<CanvasGroup>("GodModeObj").alpha);
        Assert.False(Click("UnitTemplate[Bugs]"));
    }
}
