/*
 * Paged list of dressing items for one equipment type, chosen by the panel's sibling index. Each
 * row shows the item's localized name, or "????" while its unlock condition is unmet. Rows also
 * flag items in SPECIAL_BODY_LIST and disable the item last chosen in the equipment panel.
 * OnEnable computes the page count and can jump to the page holding the worn item, and the list is
 * rebuilt on enable and on every page change.
 */
using System;
using System.Collections;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

public class DressingPanel : CreateListParent
{
    int equipmentType;
    public override void Awake()
    {
        base.Awake();
        // The panel's position among its siblings is the equipment-type index into
        // DressingWithTypeList, EquipmentPanelLastChooseIDList and EquipNowList, so panel order
        // must follow type order.
        equipmentType = CachedTransform().GetSiblingIndex();
    }
    private void Start()
    {
    }

    void initData()
    {
        commonInitData(GlobalValues.GameValues.DressingWithTypeList[equipmentType].Count);
    }
    protected override void commonDealDataInfor(int index)
    {
        Hashtable ht = new Hashtable();
        int eqID = GlobalValues.GameValues.DressingWithTypeList[equipmentType][index];
        bool isTrigger = true;

        for (int h = 0; h < GlobalValues.GameValues.DressingDataArr.Length; h++)
        {
            for (int i = 0; i < GlobalValues.GameValues.DressingDataArr[h].AVGList.Count; i++)
            {
                // Only AVGList[0] of each entry listing eqID is checked, because the break below
                // ends this loop. Entries with an empty AVGList are never checked.
                if (GlobalValues.GameValues.DressingDataArr[h].EquipmentIDList.Contains(eqID))
                {
                    int[] conditionsArr = null;

                    try
                    {
                        // A condition such as "12 or 15" becomes [12, 15]. Unreadable text yields
                        // an empty array, which leaves isTrigger unchanged.
                        conditionsArr = Regex.Split(GlobalValues.GameValues.DressingDataArr[h].AVGList[i], "or", RegexOptions.IgnoreCase)
                            .Select(int.Parse).ToArray();
                    }
                    catch (Exception e)
                    {
                        conditionsArr = new int[0];
                        string errorMSG = $"{e.ToString()}\n格式有誤，請檢查DressingData.xlsx,ID為" +
                                   $"[{GlobalValues.GameValues.DressingDataArr[h].ID}]的觸發條件裡種類為[{GlobalValues.GameValues.DressingDataArr[h].AVGList[i]}]的是否參數有打錯[非中文字或多打&與or]";
                        GlobalFuncs.SystemMsgAddWords(errorMSG, GlobalValues.SYSTEM_PARAMETER.SYSTEM_MSG_ENUM.ERROR);
                        Debug.LogError(errorMSG);
                    }

                    int len = conditionsArr.Length;
                    for (int j = 0; j < len; j++)
                    {
                        // A 0, or any ID already in the achievement AVG list, satisfies the
                        // condition. isTrigger turns false only when the last alternative also
                        // fails, and nothing sets it back to true.
                        if (conditionsArr[j] == 0 || GlobalValues.GameValues.AchievementData.AVGList.Contains(conditionsArr[j]))
                        {
                            break;
                        }
                        if (j == len - 1)
                        {
                            isTrigger = false;
                        }
                    }
                    break;
                }
            }
        }
        if (isTrigger == true)
        {
            ht.Add("textMesh_name", GlobalValues.GameObjs.TextTableResLoadDic[
                "EquipmentInfo".ToLower()].GetFieldTextForLanguage(
                    eqID.ToString() + "_name", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)));
        }
        else
        {
            ht.Add("textMesh_name", "????");
        }

        bool unitInteractable = true;
        // The item last chosen in the equipment panel is listed but cannot be clicked.
        if (eqID == GlobalValues.GameValues.EquipmentPanelLastChooseIDList[equipmentType])
        {
            unitInteractable = false;
        }

        if (GlobalValues.EQUIPMENT_PARAMETER.SPECIAL_BODY_LIST.
            Contains(GlobalValues.GameValues.DressingWithTypeList[equipmentType][index]))
        {
            ht.Add("active_textMesh_Set", true);
        }
        else
        {
            ht.Add("active_textMesh_Set", false);
        }
        ht.Add("unitInteractable", unitInteractable);
        unit_lists_data.Add(ht);
    }
    protected override void dealMoreThanAllDataUnit()
    {
        Hashtable ht = new Hashtable();
        if (is_show_the_no_data_unit == false)
        {
            ht.Add("activeAll", false);
        }
        unit_lists_data.Add(ht);
    }
    protected override void OnEnable()
    {
        if (is_custom && is_page)
        {
            int customLen = custom_create_units.Length;
            int dataLen = GlobalValues.GameValues.DressingWithTypeList[equipmentType].Count;

            // Ceiling division: 10 items at 4 per page give 10/4+1 = 3 pages, 8 items give 2+1-1 =
            // 2, and 0 items give 0.
            pages = dataLen / customLen + 1;
            if (dataLen % customLen == 0)
            {
                pages--;
            }

            int eqIndexInLists = GlobalValues.GameValues.DressingWithTypeList[equipmentType].
                IndexOf(GlobalValues.GameValues.PlayerData.EquipNowList[equipmentType]);

            if (GlobalValues.GameValues.EquipmentPanelLastChooseIDList[equipmentType] == GlobalValues.GameValues.PlayerData.EquipNowList[equipmentType])
            {
                // Jumps to the worn item's page: index 5 at 4 per page gives page 2. If the item
                // is absent, IndexOf returns -1, and -1/4 truncates to 0, giving page 1.
                pageNowNumber = eqIndexInLists / customLen + 1;
            }
        }
        updateNewData();
        base.OnEnable();
    }

    public override void WhenPageChangeDo()
    {
        updateNewData();
    }

    /// <summary>
    /// Lets other code re-run the page calculation and rebuild without toggling the object.
    /// </summary>
    public void CallEnable()
    {
        OnEnable();
    }

    public void updateNewData()
    {
        initData();
        setAllData();
    }
}
