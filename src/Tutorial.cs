/*
 * Starts a tutorial conversation in the dialogue system, looking up the key in
 * ConversationTileDict. If a conversation is already running, it calls StopMyAllCoroutine on the
 * dialogue object and schedules Execute(key) again through RunMyCoroutine with 0.1f. That retry
 * repeats while a conversation stays active. Starting swaps in the tutorial dialogue UI, clears
 * the conversation-end listeners, sets IsInTutorial, records the key in the player's tutorial list
 * and shows the tutorial panel.
 */
using UnityEngine;
using PixelCrushers.DialogueSystem;
using UnityEngine.UI;

public class Tutorial 
{

    public Tutorial()
    {

    }


    //啟動教學程序
    public void Execute(string key)
    {
        // An unknown key only logs an error and returns, changing no state.
        if (!GlobalValues.GameValues.ConversationTileDict.ContainsKey(key))
        {
            Debug.LogError("AinoTalk的Database沒有ID[" + key +"]的對話,需要增加才能啟動");
            return;
        }

        //檢查當前有無在對話中, 啟動教學
            UnityEngine.Events.UnityAction MyAct = () =>
            {
                DialogueManager.dialogueUI = GlobalValues.GameObjs.TutorialObjsDict[GlobalValues.GameObjs.TutorialObjsDict_ENUM.DialogueUI].GetComponent<StandardDialogueUI>();
                GlobalValues.GameObjs.DialogueSystemObj.GetComponent<DialogueSystemEvents>().conversationEvents.onConversationEnd.RemoveAllListeners();

                GlobalValues.GameValues.IsInTutorial = true;

                GlobalValues.GameObjs.TutorialObjsDict[GlobalValues.GameObjs.TutorialObjsDict_ENUM.Panel_Tutorial].SetActive(true);

                // The key is recorded only once, so repeated runs do not add duplicates.
                if (!GlobalValues.GameValues.PlayerData.HasTutorialList.Contains(key))
                {
                    GlobalValues.GameValues.PlayerData.HasTutorialList.Add(key);
                }

                GlobalValues.GameObjs.TutorialObjsDict[GlobalValues.GameObjs.TutorialObjsDict_ENUM.TalkFrame].transform.localScale = new Vector3(1, 1, 1);
                Image MyFilterImage = GlobalValues.GameObjs.TutorialObjsDict[GlobalValues.GameObjs.TutorialObjsDict_ENUM.BtnContinue].GetComponent<Image>();
                // The continue button's image is set to alpha 0, so it is invisible while staying
                // interactable.
                MyFilterImage.color = new Color(1, 1, 1, 0);
                MyFilterImage.sprite = GlobalValues.GameObjs.SprResLoadDic[("black").ToLower()];
                GlobalValues.GameObjs.TutorialObjsDict[GlobalValues.GameObjs.TutorialObjsDict_ENUM.BtnContinue].GetComponent<Button>().interactable = true;

                DialogueManager.StartConversation(GlobalValues.GameValues.ConversationTileDict[key]);
            };

        if (DialogueManager.currentConversationState != null)
        {
            GlobalFuncs.StopMyAllCoroutine(GlobalValues.GameObjs.DialogueSystemObj);
            UnityEngine.Events.UnityAction MyAct2 = () =>
            {
                Execute(key);
            };
            GlobalFuncs.RunMyCoroutine(GlobalValues.GameObjs.DialogueSystemObj, MyAct2, 0.1f);
        }
        else
        {
            MyAct();
        }

    }
}
