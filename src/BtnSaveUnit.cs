/*
 * A save-slot button resolves its slot index on click, stores it in BtnSaveIndex and opens the
 * shared yes/no message box with a localized confirm text. Yes saves and refreshes the save panel.
 * Either button hides the box, which deactivates itself once hidden. Start must run first, since
 * it fetches the save panel that OnBtn reads.
 */
using UnityEngine;
using UnityEngine.UI;
using Doozy.Engine;
using DG.Tweening;
using System;
using Doozy.Engine.UI;

public class BtnSaveUnit : BtnCtrlParent
{



    private BtnCommonFunc btnCommonFunc = new BtnCommonFunc();
    private int thisBtnIndex = 0;

    private int onePageNumber = 1;
    private int pageBtnIndex = 0;
    SavePanel savePanel;
    void Start()
    {

        savePanel = GlobalValues.GameObjs.SavePanelObjsDict[GlobalValues.GameObjs.SavePanelObjsDict_ENUM.SavePanel].GetComponent<SavePanel>();
        onePageNumber = savePanel.one_page_rows * savePanel.one_row_nums;
        int rowNum = CachedTransform().parent.GetSiblingIndex();
        // Row-based index from the panel layout. OnBtn recomputes the index on every click, so
        // this value is replaced.
        thisBtnIndex = (onePageNumber * rowNum) + CachedTransform().GetSiblingIndex();
        if (savePanel.is_custom && savePanel.is_page)
        {
            pageBtnIndex = Array.IndexOf(savePanel.custom_create_units, CachedGameObject());
        }
    }
    public override void OnBtn()
    {
        if (savePanel.is_custom && savePanel.is_page)
        {
            // Pages count from 1, so on page 1 the index is just the unit's position. With 5
            // units, position 1 on page 2 gives 1 + 5 = 6.
            thisBtnIndex = pageBtnIndex + savePanel.custom_create_units.Length * (savePanel.GetNowPage() - 1);
        }
        else
        {
            thisBtnIndex = CachedTransform().GetSiblingIndex();
        }
        // The chosen slot is kept in this global; the Yes handler passes no slot to Save.
        GlobalValues.GameValues.BtnSaveIndex = thisBtnIndex;
        var MsgBox = GlobalValues.GameObjs.MsgBoxObjsDict[GlobalValues.GameObjs.MsgBoxObjsDict_ENUM.SettingYesOrNo];

        MsgBoxGetButton MsgBoxGetButtonScript = MsgBox.GetComponent<MsgBoxGetButton>();

        Button MsgYesBtn = MsgBoxGetButtonScript.BtnArr[0]; //Yes
        Button MsgNoBtn = MsgBoxGetButtonScript.BtnArr[1]; //No

        // Same label rule as loading: index 0 is AUTO, and index n shows n-1.
        string Mystr = (thisBtnIndex - 1).ToString();
        if (thisBtnIndex == 0)
        {
            Mystr = "AUTO";
        }

        GlobalFuncs.SetText(MsgBoxGetButtonScript.MessageText.gameObject, string.Format(GlobalValues.GameObjs.TextTableResLoadDic[("UIText").ToLower()].GetFieldTextForLanguage("SaveConfirm", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)), Mystr), false, true);

        if (MsgYesBtn == null || MsgNoBtn == null)
        {
            Debug.LogError("No Msg Save Button!!");
        }


        var msgUIView = MsgBox.GetComponentInChildren<Doozy.Engine.UI.UIView>();
        MsgBox.SetActive(true);
        msgUIView.Show(false);

        // The box is shared with the load buttons, so old listeners must be cleared. Otherwise a
        // Yes press would also run an earlier save or load.
        MsgYesBtn.onClick.RemoveAllListeners();
        MsgNoBtn.onClick.RemoveAllListeners();

        msgUIView.HideBehavior.OnFinished.Action = new System.Action<GameObject>((obj) =>
        {
            MsgBox.SetActive(false);
        });

        MsgYesBtn.onClick.AddListener(delegate
        {
            GlobalValues.GameValues.DataManager.Save(false);
            GlobalValues.GameObjs.SavePanelObjsDict[GlobalValues.GameObjs.SavePanelObjsDict_ENUM.SavePanel].GetComponent<SavePanel>().updateNewData();
            msgUIView.Hide(false);
        });



        MsgNoBtn.onClick.AddListener(delegate
        {
            msgUIView.Hide(false);
        });

    }

}
