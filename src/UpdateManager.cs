/*
 * Runs the game's per-frame input and state checks in one Update. During an AVG conversation it
 * reads the conversation title to decide whether the player may control it, sets PlayerHasThisAVG,
 * and drives fast-forward from Ctrl or the fast-forward button by raising Time.timeScale and
 * continuing the dialogue. It also handles the click after the good-ending animation, right-click
 * screenshot or restoring the talk window, the Q toggle of the GodMode panel, Escape, and hiding
 * the setting button during the ending animation. State is shared through GlobalValues flags that
 * this class reads and writes each frame. On quit it can save the system message log to a file.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Doozy.Engine.UI;
using UnityEngine.Events;
using PixelCrushers.DialogueSystem;

/// <summary>
/// ゲームのUpdateはここに集約する。
/// </summary>
public class UpdateManager : MyMonoBehaviour {
	/// <summary>
	/// True while the GodMode panel is shown; Q flips it.
	/// </summary>
	bool isGodMode = false;
	/// <summary>
	/// Only writes when IsLog is on; the text comes from the Text component on the content of the
	/// system message ScrollRect.
	/// </summary>
	private void OnApplicationQuit() {
        if (GlobalValues.GameValues.IsLog) {
            var log = GlobalValues.GameObjs.SystemMsgScrollViewObj.GetComponent<ScrollRect>().content.gameObject.GetComponent<Text>().text;
            // The file name uses year-month-day, then hours-minutes-seconds in brackets, with
            // hyphens instead of colons.
            DataManager.WriteLog("Log_" + System.DateTime.Now.ToString("yyyy-MM-dd[HH-mm-ss]") + ".file", log);
        }
	}

	// Update is called once per frame
    void Update () {

        // AVG中で会話があり、名前入力中でなければ
        if (DialogueManager.currentConversationState != null && GlobalValues.GameValues.IsInAVG && !GlobalValues.GameValues.IsInPlayerTypeNameMode)
        {
            // Looks up the conversation that owns the current subtitle's dialogue entry in the
            // master database, to get its title.
            string talking_realTitle = DialogueManager.masterDatabase.GetConversation(DialogueManager.currentConversationState.subtitle.dialogueEntry.conversationID).Title;
            string[] temp = talking_realTitle.Split('/');
            // For a title such as "Story/Day/12" the last part "12" is kept; a title with no slash
            // is kept whole.
            talking_realTitle = temp[temp.Length - 1]; // 「/」で分けた後、配列の一番後ろを採用
            // Only numeric titles and "Common" go on; any other title leaves PlayerHasThisAVG
            // unchanged for this frame.
            int numResult = -1;
            // int.TryParse に成功した または Common
            if( int.TryParse(talking_realTitle, out numResult) || talking_realTitle == "Common" ){
                // A failed TryParse leaves 0, so "Common" is set to -1 here, and -1 is what
                // AVGList is checked for.
                if (talking_realTitle == "Common") { numResult = -1; }
                // AchievementData.AVGListに存在する、またはAlbumMode、FastForwardなら見れる
                // ScreenCloseじゃなくて 設定とLOGじゃない なら＝UIが表示中であれば 見れる
                if ((GlobalValues.GameValues.AchievementData.AVGList.Contains(numResult) || GlobalValues.GameValues.IsAlbumMood || GlobalValues.GameValues.IsFastForward)
                    && !GlobalValues.GameValues.IsAVGScreenClose && !GlobalValues.GameValues.IsAVGSetting && !GlobalValues.GameValues.IsAVGLog) { 
                    // 全コントロールができる － AVG時かつ該当AVGがあれば可
                    GlobalValues.GameValues.PlayerHasThisAVG = true;

                    //ctrlが押されたらFastForward
                    if (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl) || GlobalValues.GameValues.BtnFastForwardOn) {
                        // Stays true only while Ctrl or the fast-forward button is held or on.
                        GlobalValues.GameValues.KeyCtrlFastForwardOn = true;
                        // Raising the time scale speeds up everything driven by game time, not
                        // just the text.
                        Time.timeScale = GlobalValues.AVG_PARAMETER.AVG_FAST_FORWARD;
                        // CouldFastForward works as a one-shot gate: once cleared, the delayed
                        // continue action is queued only once until other code sets it true again.
                        if (GlobalValues.GameValues.CouldFastForward) {
                            GlobalValues.GameValues.CouldFastForward = false;
                            UnityAction ctrlMode = new UnityAction(() => {
                                // ctrlが押された または 押しているなら
                                // タイプライターの待ち時間が終わらない現象が起こるので直接リセット
                                GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Text_Talk].GetComponentInChildren<TextMeshProTypewriterEffect>().enabled = false;
                                // Continuing only when the typewriter is not playing, so a line
                                // still being typed is not skipped.
                                if (!GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Text_Talk].GetComponentInChildren<TextMeshProTypewriterEffect>().isPlaying) {
                                    // isPlayをチェックしてから
                                    // AFH_ClickFrame の　StandStandardDialogueUIを参照する
                                    GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.StandStandardDialogueUI].GetComponent<StandardDialogueUI>().OnContinueConversation();
                                }
                            });

                            // Earlier coroutines on the ToggleAuto parent are stopped before the
                            // continue action is queued there with 0.1.
                            GlobalFuncs.StopMyAllCoroutine(GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.ToggleAuto].transform.parent.gameObject);
                            GlobalFuncs.RunMyCoroutine(GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.ToggleAuto].transform.parent.gameObject, ctrlMode, 0.1f);
                        }

                    } else {
                        // ctrlが押されていなくてToggleが選択されていなかったらFastForwardを止める
                        if (!GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.ToggleFastForward].GetComponent<Toggle>().isOn)
                        {
                            // Normal speed comes back only when the fast-forward toggle is off, so
                            // the toggle keeps fast-forward on without Ctrl.
                            Time.timeScale = 1.0f;
                            GlobalValues.GameValues.KeyCtrlFastForwardOn = false;
                        }

                    }

                    // ctrlを押した瞬間、またはFastForwardボタンがONで、表示中でなければ次へ
                    {
                        // GetKeyDown fires only on the frame Ctrl is pressed, but BtnFastForwardOn
                        // is checked every frame, so the button continues each time typing has
                        // finished.
                        if ((Input.GetKeyDown(KeyCode.LeftControl) || Input.GetKeyDown(KeyCode.RightControl) ||
                                  GlobalValues.GameValues.BtnFastForwardOn) &&
                            !GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Text_Talk].GetComponentInChildren<TextMeshProTypewriterEffect>().isPlaying) {
                            GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.StandStandardDialogueUI].GetComponent<StandardDialogueUI>().OnContinueConversation();
                        }

                    }

                } else {
                    // When this AVG is not allowed, the typewriter is turned back on, undoing the
                    // disable done by the fast-forward action.
                    GlobalValues.GameValues.PlayerHasThisAVG = false;
                    GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Text_Talk].GetComponentInChildren<TextMeshProTypewriterEffect>().enabled = true;
                }
            }
        } else {
            // Outside a conversation, in name entry or outside AVG, the Ctrl fast-forward flag is
            // cleared.
            GlobalValues.GameValues.PlayerHasThisAVG = false;

            if (GlobalValues.GameValues.KeyCtrlFastForwardOn) {
                GlobalValues.GameValues.KeyCtrlFastForwardOn = false;
            }
        }

        //クリックでフェードアウト（結末後の感動アニメ）
        if (Input.GetMouseButtonUp(0) && GlobalValues.GameValues.IsGoodEndAnimeEnd) {
            // A left-button release once IsGoodEndAnimeEnd is set clears the animating flag, then
            // switches to the result screen.
            GlobalValues.GameValues.IsGoodEndAnimating = false;
			//結果画面遷移
            GlobalFuncs.GoodEndingResultState();
        }

        { /* -------------------- AVG Effect --------------------ここから-------------------- */

            //右クリックでSS機能
            if (Input.GetMouseButtonUp(1) && !GlobalValues.GameValues.IsInPlayerTypeNameMode && !GlobalValues.GameValues.IsAVGLog && !GlobalValues.GameValues.IsAVGSetting) {
                //AVGウィンドウが表示状態で
                if (!GlobalValues.GameValues.IsAVGScreenClose &&
                    GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Btn_screenshot].activeInHierarchy
                    ) {
                    //スクリーンショットボタンを押して
                    GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Btn_screenshot].GetComponent<Button>().onClick.Invoke();
                }
                //ウィンドウが非表示かつ会話ウィンドウ表示ボタンが表示中なら
                if(GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.MenuAndTalkFrame].GetComponent<UIView>().IsHidden
                    && GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Btn_FromScreenToShowAVGTalk].activeInHierarchy
                    ) {
                    //ウィンドウ表示ボタンを押して
                    GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Btn_FromScreenToShowAVGTalk].GetComponent<Button>().onClick.Invoke();
                }
            }
        } /* -------------------- AVG Effect --------------------ここまで-------------------- */

        //------------------ GodMode -------------------
        if (Input.GetKeyDown(KeyCode.Q)) {
            // Alpha and blocksRaycasts change together, so the hidden panel also stops taking
            // clicks while its object stays active.
            if (isGodMode) {
                isGodMode = false;
                GlobalValues.GameObjs.GodModeObj.GetComponent<CanvasGroup>().alpha = 0f;
                GlobalValues.GameObjs.GodModeObj.GetComponent<CanvasGroup>().blocksRaycasts = false;
            } else {
                isGodMode = true;
                GlobalValues.GameObjs.GodModeObj.GetComponent<CanvasGroup>().alpha = 1f;
                GlobalValues.GameObjs.GodModeObj.GetComponent<CanvasGroup>().blocksRaycasts = true;
                // The panel's data is reloaded each time it opens.
                GlobalValues.GameObjs.GodModeObj.GetComponentInChildren<SetParameterPanel>().updateNewData();
            }
		}


        //ESCキー
        if (Input.GetKeyDown("escape") ) {
            //結末アニメが動いていなければ
            if (!GlobalValues.GameValues.IsGoodEndAnimating) {
                //終了確認を表示して
                GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Panel_Confirm_Ending_Game].SetActive(true);
                // The confirm panel is activated first and then shown through its UIView.
                GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Panel_Confirm_Ending_Game].GetComponent<UIView>().Show();
            
            //結末アニメ動いていたら結果画面へ
            } else {
                // Escape during the ending animation goes straight to the result screen.
                GlobalFuncs.GoodEndingResultState();
            }
        }
        //結末アニメ中はセーブボタンを非表示
        if(GlobalValues.GameValues.IsGoodEndAnimating && 
          GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting].activeInHierarchy) {
            // Checked every frame while the ending animates; the activeInHierarchy test means
            // SetActive(false) runs only while the button is visible.
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting].SetActive(false);
        }
    }
}
