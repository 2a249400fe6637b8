/*
 * Advances the tutorial dialogue when clicked, but only if a conversation is running and its title
 * passes a check. The last slash-separated part of that title (A/B gives B) must be listed in
 * TutorialIDArr.
 */
using PixelCrushers.DialogueSystem;
using System.Linq;
using UnityEngine;

public class TutorialBtnContinue : MyMonoBehaviour {
    public string[] TutorialIDArr;

    public void OnBtn()
    {
        if (DialogueManager.currentConversationState != null)
        {
            int MyID = DialogueManager.currentConversationState.subtitle.dialogueEntry.conversationID;
            string MyTitle = DialogueManager.masterDatabase.GetConversation(MyID).Title;
            string[] temp = MyTitle.Split('/');
            MyTitle = temp[temp.Length - 1];

            if (TutorialIDArr.Contains(MyTitle))
            {
                GlobalValues.GameObjs.TutorialObjsDict[GlobalValues.GameObjs.TutorialObjsDict_ENUM.DialogueUI].GetComponent<StandardDialogueUI>().OnContinueConversation();
            }
        }
    }
}
