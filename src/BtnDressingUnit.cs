/*
 * Handles a click on one equipment item in a dressing panel. Start takes the equipment type from
 * the grandparent's sibling index, finds the dressing panel child at that index, and finds this
 * button's slot in a paged panel's unit array. OnBtn turns the click into an index into that
 * type's ID list and records the ID as the last choice. It then sets whether the execute button is
 * clickable, toggles the highlight, equips the surface, may recheck bug images, and stores the ID
 * as worn.
 */
using System;
using TMPro;
using UnityEngine;
using Doozy.Engine.UI;
using UnityEngine.UI;


//将本脚本的功能挂载到指定对象上。
public class BtnDressingUnit : BtnCtrlParent
{
    private int thisBtnIndex = 0; //Use for get data from selected button
    private int pageBtnIndex = 0; //Use for check which btn in unit array
    /// <summary>
    /// Grandparent's sibling index; it serves both as the dressing panel child index and as the
    /// type index into the global ID lists.
    /// </summary>
    private int thisEquipmentType = 0;
    private int thiseqID;
    private EquipmentData thisEqData;
    private GameObject thisEqTypeTextObj;
    private DressingPanel ctrlPanel;
    private BtnCommonFunc btnCommonFunc = new BtnCommonFunc();

    private void Start()
    {
        thisEquipmentType = CachedTransform().parent.parent.GetSiblingIndex();

        ctrlPanel = GlobalValues.GameObjs.DressingObjsDict[GlobalValues.GameObjs.DressingObjsDict_ENUM.DressingPanel].transform.GetChild(thisEquipmentType).gameObject.GetComponent<DressingPanel>();

        if (ctrlPanel.is_custom && ctrlPanel.is_page)
        {
            pageBtnIndex = Array.IndexOf(ctrlPanel.custom_create_units, CachedGameObject());
        }
    }

    public override void OnBtn()
    {


        // A button whose first child's text is "????" ignores the click entirely.
        if (CachedTransform().GetChild(0).GetComponent<TextMeshProUGUI>().text != "????")
        {

            if (ctrlPanel.is_custom && ctrlPanel.is_page)
            {
                // On paged panels the list index is slot plus units per page times the pages
                // before the current one; e.g. slot 2 with 8 units on page 3 gives 2 + 8 × 2 = 18.
                thisBtnIndex = pageBtnIndex + (ctrlPanel.custom_create_units.Length * (ctrlPanel.GetNowPage() - 1));

            }
            else
            {
                // On unpaged panels the button's own sibling index is the list index.
                thisBtnIndex = CachedTransform().GetSiblingIndex();
            }

            thiseqID = GlobalValues.GameValues.DressingWithTypeList[thisEquipmentType][thisBtnIndex];
            thisEqData = Array.Find(GlobalValues.GameValues.EquipmentDataArr, x => x.ID == thiseqID);


            thisEqTypeTextObj = GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.EquipmentRobotBody].transform.GetChild(thisEquipmentType).gameObject;


            // The choice is recorded before isEquipSame runs, so the comparison sees this pick
            // against what is still worn.
            GlobalValues.GameValues.EquipmentPanelLastChooseIDList[thisEquipmentType] = thiseqID;





            // The execute button is enabled only when some slot's last choice differs from the
            // worn ID in that slot.
            if (!isEquipSame())
            {

                GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.EquipmentBtnExecute].GetComponent<Button>().interactable = true;
            }
            else
            {

                GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.EquipmentBtnExecute].GetComponent<Button>().interactable = false;

            }


            if (ctrlPanel.is_custom && ctrlPanel.is_page)
            {
                // Paged panels pass the unit array, this slot, the current page and the type's
                // total item count to the toggle; other panels pass just this button.
                btnCommonFunc.Toggle(ctrlPanel.custom_create_units, Array.IndexOf(ctrlPanel.custom_create_units, CachedGameObject()), ctrlPanel.GetNowPage(), GlobalValues.GameValues.DressingWithTypeList[thisEquipmentType].Count);
            }
            else
            {
                btnCommonFunc.Toggle(CachedGameObject(), CachedTransform());
            }


            GlobalFuncs.EquipSurface(thiseqID);


            //check bug, if bug lower than stander, update image
            if (GlobalValues.GameValues.PlayerData.Bugs < GlobalValues.GameValues.EquipBugDataArr[0].Max)
            {
                // A wear change checks the new wear ID against the last chosen body; any other
                // type checks the last chosen body against the wear still worn.
                if (thisEquipmentType == (int)GlobalValues.GAME_PARAMETER.EquipmentType_ENUM.WEAR)
                {

                    GlobalFuncs.CheckEquipBug(GlobalValues.GameValues.EquipmentPanelLastChooseIDList[(int)GlobalValues.GAME_PARAMETER.EquipmentType_ENUM.BODY], thiseqID);
                }
                else
                {

                    GlobalFuncs.CheckEquipBug(GlobalValues.GameValues.EquipmentPanelLastChooseIDList[(int)GlobalValues.GAME_PARAMETER.EquipmentType_ENUM.BODY],
                        GlobalValues.GameValues.PlayerData.EquipNowList[(int)GlobalValues.GAME_PARAMETER.EquipmentType_ENUM.WEAR]);
                }

            }

            // Worn equipment is updated last, after the bug check has read the old wear value.
            GlobalValues.GameValues.PlayerData.EquipNowList[thisEquipmentType] = thiseqID;


        }

    }


    /// <summary>
    /// Walks the last-choice list slot by slot and returns false at the first ID that differs from
    /// the worn list; an empty list gives true. The worn list must be at least as long as the
    /// last-choice list.
    /// </summary>
    private bool isEquipSame()
    {
        bool result = true;
        int tempListLength = GlobalValues.GameValues.EquipmentPanelLastChooseIDList.Count;

        for (int i = 0; i < tempListLength; i++)
        {

            if (GlobalValues.GameValues.EquipmentPanelLastChooseIDList[i] != GlobalValues.GameValues.PlayerData.EquipNowList[i])
            {

                result = false;
                break;
            }
        }

        return result;
    }
}
