/*
 * A load-slot button works out which save slot it stands for, stores that index in global state
 * and opens a yes/no message box asking to confirm. isFromStartMenu picks both the load panel read
 * in Start and the box: the start-menu confirm panel or the shared in-game setting box. Confirming
 * reads that slot's save file, replaces the player data with its first record, reinitialises the
 * game and returns to the main panel. It then restores the setting button and UI along separate
 * start-menu and in-game paths. Start must run before OnBtn, since loadPanel is set there.
 */
using UnityEngine;
using UnityEngine.UI;
using Doozy.Engine;
using System;
using Doozy.Engine.UI;

public class BtnLoadUnit : BtnCtrlParent
{

    public bool isFromStartMenu = false;

    private BtnCommonFunc btnCommonFunc = new BtnCommonFunc();
    private int thisBtnIndex = 0;

    private int onePageNumber = 1;
    private int pageBtnIndex = 0;
    LoadPanel loadPanel;
    void Start()
    {
        if (isFromStartMenu)
        {
            loadPanel = GlobalValues.GameObjs.StartMenuLoadPanelObj.GetComponent<LoadPanel>();
        }
        else
        {
            loadPanel = GlobalValues.GameObjs.LoadPanelObjsDict[GlobalValues.GameObjs.LoadPanelObjsDict_ENUM.LoadPanel].GetComponent<LoadPanel>();
        }
        // Slots per page. With 3 rows of 4, onePageNumber is 12, and a button at sibling 2 in row
        // 1 gets index 12*1+2 = 14.
        onePageNumber = loadPanel.one_page_rows * loadPanel.one_row_nums;
        int rowNum = CachedTransform().parent.GetSiblingIndex();
        thisBtnIndex = (onePageNumber * rowNum) + CachedTransform().GetSiblingIndex();
        if (loadPanel.is_custom && loadPanel.is_page)
        {
            // Position of this button's object among the panel's custom-created units, or -1 if it
            // is not one of them.
            pageBtnIndex = Array.IndexOf(loadPanel.custom_create_units, CachedGameObject());
        }
    }
    public override void OnBtn()
    {

        GameObject MsgBox;
        if (loadPanel.is_custom && loadPanel.is_page)
        {
            // Slot index across pages, with pages counted from 1. With 6 custom units, the button
            // at position 2 on page 3 maps to 2 + 6*2 = 14.
            thisBtnIndex = pageBtnIndex + loadPanel.custom_create_units.Length * (loadPanel.GetNowPage() - 1);
        }
        else
        {
            thisBtnIndex = CachedTransform().GetSiblingIndex();
        }
        // The Yes handler reads the slot from this global when it runs, not from the button.
        GlobalValues.GameValues.BtnLoadIndex = thisBtnIndex;
        if (isFromStartMenu)
        {
            MsgBox = GlobalValues.GameObjs.StartMenuLoadConfirmPanelObj;
        }
        else
        {
            MsgBox = GlobalValues.GameObjs.MsgBoxObjsDict[GlobalValues.GameObjs.MsgBoxObjsDict_ENUM.SettingYesOrNo];
        }

        MsgBoxGetButton MsgBoxGetButtonScript = MsgBox.GetComponent<MsgBoxGetButton>();

        Button MsgYesBtn = MsgBoxGetButtonScript.BtnArr[0]; //Yes
        Button MsgNoBtn = MsgBoxGetButtonScript.BtnArr[1]; //No

        // The UI text table is cached globally on first use, looked up by its lower-cased key.
        if (GlobalValues.GameObjs.UITextTable == null)
        {
            GlobalValues.GameObjs.UITextTable = GlobalValues.GameObjs.TextTableResLoadDic[("UIText").ToLower()];
        }

        // Slot 0 is labelled AUTO and slot n is shown as n-1, so index 14 reads as 13.
        string Mystr = (thisBtnIndex - 1).ToString();
        if (thisBtnIndex == 0)
        {
            Mystr = "AUTO";
        }

        // The localized LoadConfirm text is used as a format string, and the slot label fills its
        // first placeholder.
        GlobalFuncs.SetText(MsgBoxGetButtonScript.MessageText.gameObject, string.Format(GlobalValues.GameObjs.UITextTable.GetFieldTextForLanguage("LoadConfirm", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)), Mystr), false, true);

        if (MsgYesBtn == null || MsgNoBtn == null)
        {
            Debug.LogError("No Msg Load Button!!");
        }


        UIView msgUIView = MsgBox.GetComponentInChildren<UIView>();

        MsgBox.SetActive(true);
        msgUIView.Show(false);
        // The message box buttons are reused for every slot, and in game also by the save buttons.
        // Without clearing, one click would also fire handlers left by earlier opens.
        MsgYesBtn.onClick.RemoveAllListeners();
        MsgNoBtn.onClick.RemoveAllListeners();

        
        // Deactivates the box once its hide finishes, so every Hide call below ends with the
        // object disabled.
        msgUIView.HideBehavior.OnFinished.Action = new Action<GameObject>((obj) =>
        {
            MsgBox.SetActive(false);
        });

        MsgYesBtn.onClick.AddListener(delegate
        {
                GlobalFuncs.CheckToCloseWithReStart();

            GlobalValues.GameObjs.LoadPanelObjsDict[GlobalValues.GameObjs.LoadPanelObjsDict_ENUM.LoadAnimation].SetActive(true);

            //BtnLoad Action
            // File names follow the same rule as the label: Save_auto for slot 0, Save_{n-1}
            // otherwise.
            string MyStr = DataManager.MyLoadFile(DataManager.SaveFilePath(GlobalValues.GameValues.BtnLoadIndex));
            PlayerData[] playerDataArr = null;
            // The save file text is parsed into a PlayerData array. Only its first element becomes
            // the live player data before InitGame runs.
            DataManager.MySetValueFromSimpleJSON(typeof(PlayerData), ref playerDataArr, MyStr);
            GlobalValues.GameValues.PlayerData = playerDataArr[0];
            GameInit.InitGame();
            msgUIView.Hide(false);
            GameEventMessage.SendEvent("CloseSystemPanel");
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting].GetComponentInChildren<Toggle>().isOn = false;
            GlobalFuncs.ReturnMainPanel();



            // From the start menu, the opening block is turned off, BGM restarts, and the setting
            // button is made visible, full size and clickable. The load panel and start menu are
            // then hidden. In game, the setting button is re-shown and the settings panel's button
            // is clicked from code.
            if (isFromStartMenu)
            {
                // Hides the box with instantAction true, after the animated hide already started
                // above.
                msgUIView.Hide(true);
                GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.OPBlock].SetActive(false);
                GlobalFuncs.PlayAudio("BGM", GlobalValues.GameValues.NowBGMName, 0.5f, 0.5f);
                GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting].SetActive(true);
                GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting].GetComponent<CanvasGroup>().alpha = 1;
                GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting].GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting].GetComponentInChildren<Toggle>().interactable = true;
                //關閉載入Panel
                loadPanel.GetComponentInParent<UIView>().Hide(false);
                //關閉StartMenu
                GlobalValues.GameObjs.StartMenuObj.GetComponent<UIView>().Hide(false);
                GlobalValues.GameValues.IsAlbumMood = false;
                GlobalValues.GameValues.isGameStart = false;
            }
            else
            {
                GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting].SetActive(true);
                // Invoking onClick runs that button's listeners as if the player had pressed it.
                GlobalValues.GameObjs.SettingPanelObjsDict[GlobalValues.GameObjs.SettingPanelObjsDict_ENUM.BtnSetting].GetComponent<Button>().onClick.Invoke();
            }
        });



        // No only hides the box; the finished-hide action then deactivates it.
        MsgNoBtn.onClick.AddListener(delegate
        {
            msgUIView.Hide(false);
        });

    }

}
