/*
 * Starts a story conversation (AVG) by its ID. It looks up the conversation title, can post a
 * system message, and marks the game as inside an AVG. It then shows the talk frame and points the
 * dialogue manager at that frame's UI. An end handler is placed on the dialogue system's
 * conversation-end event. When that event fires, the handler removes itself, clears the in-AVG
 * flag, records the AVG in the player data and then calls the caller's action.
 */
using PixelCrushers.DialogueSystem;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Runs a story scene (AVG) on the AVG panel.
/// </summary>
public class AVGManager
{
    /// <summary>Runs the AVG's conversation; endAction is called when it ends.</summary>
    public void AVGExecute(AVGData avgData, UnityAction<Transform> endAction, string msg, bool isShowMsg)
    {
        // The title dictionary is keyed by the ID as a string, so ID 3 is looked up as "3". A
        // missing key throws before any state is changed.
        string title = GlobalValues.GameValues.ConversationTileDict[avgData.ID.ToString()];
        if (isShowMsg)
        {
            GlobalFuncs.SystemMsgAddWords(msg + title, GlobalValues.SYSTEM_PARAMETER.SYSTEM_MSG_ENUM.NOTHING);
        }
        GlobalValues.GameValues.IsInAVG = true;
        GlobalValues.GameValues.NowExecuteAVGData = avgData;
        GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.MenuAndTalkFrame].GetComponent<Doozy.Engine.UI.UIView>().Show(false);
        DialogueManager.dialogueUI = GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.StandStandardDialogueUI].GetComponent<StandardDialogueUI>();

        var onEnd = GlobalValues.GameObjs.DialogueSystemObj.GetComponent<DialogueSystemEvents>().conversationEvents.onConversationEnd;
        // Earlier end handlers are cleared first, so only this run's handler fires. The handler
        // clears the event again itself, so a later conversation will not record this AVG a second
        // time.
        onEnd.RemoveAllListeners();
        onEnd.AddListener(tra =>
        {
            onEnd.RemoveAllListeners();
            GlobalValues.GameValues.IsInAVG = false;
            new UpdatePlayerAVG().Add(ref GlobalValues.GameValues.PlayerData, avgData.ID, false, null);
            endAction(tra);
        });
        // The conversation starts only after the end handler is in place.
        DialogueManager.StartConversation(title);
    }
}
