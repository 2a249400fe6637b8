/*
 * God-mode button that writes a typed value into a named field or property of one of the classes
 * in VarForGodMode.ClassType. OnBtn reads the member name from a Text label and the raw value from
 * an InputField. It picks the class whose string form matches this button's entry in
 * classTypeNameList and passes both strings to setAllClassValue, which parses the text by the
 * member's declared type and assigns it by reflection. Any exception along the way becomes an
 * error line in the system message log.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public class BtnSetParameter : BtnCtrlParent
{
    public GameObject parameterNameText;
    public GameObject parameterInputField;

    /// <summary>
    /// Holds one declaring-type name per row, supplied through addListener and indexed by this
    /// button's sibling index, so its order must match the row order.
    /// </summary>
    List<string> classTypeNameList = new List<string>();
    public override void addListener(object[] ht)
    {
        base.addListener(ht);
        classTypeNameList = (List<string>)ht[0];
    }

    public override void OnBtn()
    {
        string parameterNameValue = parameterNameText.GetComponent<Text>().text;
        string inputFieldValue = parameterInputField.GetComponent<InputField>().text;
        try
        {
            int typeLen = GlobalValues.VarForGodMode.ClassType.Length;
            for (int i = 0; i < typeLen; i++)
            {
                // Only PlayerData gets an instance target. For every other class obj stays null,
                // so reflection writes static members, and an instance member there throws into
                // the catch below.
                object obj = null;
                if (GlobalValues.VarForGodMode.ClassType[i] == typeof(PlayerData))
                {
                    obj = GlobalValues.GameValues.PlayerData;
                }
                if (GlobalValues.VarForGodMode.ClassType[i].ToString() ==
                    classTypeNameList[CachedTransform().GetSiblingIndex()])
                {
                    setAllClassValue(GlobalValues.VarForGodMode.ClassType[i], obj, parameterNameValue, inputFieldValue);
                    break;
                }
            }
            GlobalFuncs.SystemMsgAddWords($"<i><color='#00ff00'>參數設定完畢</color></i>", GlobalValues.SYSTEM_PARAMETER.SYSTEM_MSG_ENUM.NOTHING);
            GlobalFuncs.ShowAllPlayerData();
        }
        catch (Exception e)
        {
            // Parse errors, a missing instance target and the exception for an unknown equipment
            // ID all end here. The message asks for numbers where numbers are expected.
            GlobalFuncs.SystemMsgAddWords($"{e.Message}\n<i><color='#ff0000'>*****Error*****\n你不能這樣設定參數" +
                $"\n是數字請輸數字,是字串請輸入字串" +
                $"\n*****Error*****</color></i>", GlobalValues.SYSTEM_PARAMETER.SYSTEM_MSG_ENUM.NOTHING);
        }
    }

    /// <summary>
    /// Looks up a public field and a public property named varName. If both exist, both are set. A
    /// member whose type is not listed below is left untouched without an error.
    /// </summary>
    private void setAllClassValue(Type type, object obj, string varName, string varValue)
    {
        string name;

        FieldInfo fieldInfo = type.GetField(varName);
        if (fieldInfo != null)
        {
            name = fieldInfo.Name;
            if (fieldInfo.FieldType == typeof(int))
            {
                // int.Parse uses the current culture and throws on empty text or on values outside
                // the int range, such as 3000000000.
                fieldInfo.SetValue(obj, int.Parse(varValue));
            }
            else if (fieldInfo.FieldType == typeof(string))
            {
                fieldInfo.SetValue(obj, varValue);
            }
            else if (fieldInfo.FieldType == typeof(bool))
            {
                // Convert.ToBoolean accepts only "true" or "false" in any letter case, so "1"
                // throws a FormatException.
                fieldInfo.SetValue(obj, Convert.ToBoolean(varValue));
            }
            else if (fieldInfo.FieldType == typeof(float))
            {
                // With InvariantCulture, '.' is always the decimal separator, so "1.5" gives 1.5
                // on any machine locale.
                fieldInfo.SetValue(obj, float.Parse(varValue, CultureInfo.InvariantCulture));
            }
            else if (fieldInfo.FieldType == typeof(double))
            {
                fieldInfo.SetValue(obj, double.Parse(varValue, CultureInfo.InvariantCulture));
            }
            else if (fieldInfo.FieldType == typeof(List<int>))
            {
                // Comma-separated text becomes a new list: "3,5,8" gives [3,5,8], while an empty
                // piece as in "3,,5" makes int.Parse throw.
                fieldInfo.SetValue(obj, varValue.Split(',').Select(int.Parse).ToList());
            }
        }

        PropertyInfo propertyInfo = type.GetProperty(varName);
        if (propertyInfo != null)
        {
            name = propertyInfo.Name;
            if (propertyInfo.PropertyType == typeof(int))
            {
                propertyInfo.SetValue(obj, int.Parse(varValue));

                // Changing Bugs re-runs the bug check against the currently equipped BODY and WEAR
                // items.
                if (name == "Bugs")
                {
                    GlobalFuncs.CheckEquipBug(GlobalValues.GameValues.PlayerData.EquipNowList[(int)GlobalValues.GAME_PARAMETER.EquipmentType_ENUM.BODY],
            GlobalValues.GameValues.PlayerData.EquipNowList[(int)GlobalValues.GAME_PARAMETER.EquipmentType_ENUM.WEAR]);
                }
            }
            else if (propertyInfo.PropertyType == typeof(string))
            {
                propertyInfo.SetValue(obj, varValue);
            }
            else if (propertyInfo.PropertyType == typeof(bool))
            {
                propertyInfo.SetValue(obj, Convert.ToBoolean(varValue));
            }
            else if (propertyInfo.PropertyType == typeof(float))
            {
                propertyInfo.SetValue(obj, float.Parse(varValue, CultureInfo.InvariantCulture));
            }
            else if (propertyInfo.PropertyType == typeof(double))
            {
                propertyInfo.SetValue(obj, double.Parse(varValue, CultureInfo.InvariantCulture));
            }
            else if (propertyInfo.PropertyType == typeof(List<int>))
            {
                // The text is parsed before any list is touched, so malformed input leaves the
                // current list as it was.
                List<int> intList = varValue.Split(',').Select(int.Parse).ToList();

                // These five ownership lists are emptied in place and refilled ID by ID through
                // the matching Update* helper rather than replaced. The list is read from the
                // global PlayerData regardless of obj.
                if (name == "HasBackpackItemList" || name == "HasConceptList" || name == "HasJobList" ||
                        name == "HasAdventureList" || name == "HasAVGList")
                {
                    ((List<int>)(propertyInfo.GetValue(GlobalValues.GameValues.PlayerData))).Clear();//把清單清空
                    for (int i = 0; i < intList.Count; i++)
                    {
                        if (name == "HasBackpackItemList")
                        {
                            UpdatePlayerBackpackItem vo = new UpdatePlayerBackpackItem();
                            vo.Add(ref GlobalValues.GameValues.PlayerData, intList[i], false, null);
                        }
                        else if (name == "HasConceptList")
                        {
                            UpdatePlayerConcept vo = new UpdatePlayerConcept();
                            vo.Add(ref GlobalValues.GameValues.PlayerData, intList[i], false, null);
                        }
                        else if (name == "HasJobList")
                        {
                            UpdatePlayerJob vo = new UpdatePlayerJob();
                            vo.Add(ref GlobalValues.GameValues.PlayerData, intList[i], false, null);
                        }
                        else if (name == "HasAdventureList")
                        {
                            UpdatePlayerAdventure vo = new UpdatePlayerAdventure();
                            vo.Add(ref GlobalValues.GameValues.PlayerData, intList[i], false, null);
                        }
                        else if (name == "HasAVGList")
                        {
                            UpdatePlayerAVG vo = new UpdatePlayerAVG();
                            vo.Add(ref GlobalValues.GameValues.PlayerData, intList[i], false, null);
                        }
                    }
                }
                else
                {
                    propertyInfo.SetValue(obj, intList);
                }
            }
            else if (propertyInfo.PropertyType == typeof(List<PlayerHasEquipItemUnit>))//資料型態為List
            {
                // ToList copies only the outer list. Because the outer list is refilled with new
                // inner lists below, this copy still holds the old buckets and can be restored.
                List<List<int>> copyList = GlobalValues.GameValues.HasEquipmentWithTypeList.ToList();
                List<int> IntList = varValue.Split(',').Select(int.Parse).ToList();
                GlobalValues.GameValues.HasEquipmentWithTypeList.Clear();

                // One empty bucket per EquipmentType_ENUM name. The cast enum value used as the
                // bucket index below must stay below this count.
                int len = Enum.GetNames(typeof(GlobalValues.GAME_PARAMETER.EquipmentType_ENUM)).Length;
                for (int i = 0; i < len; i++)
                {
                    GlobalValues.GameValues.HasEquipmentWithTypeList.Add(new List<int>());
                }

                List<PlayerHasEquipItemUnit> DataObjList = new List<PlayerHasEquipItemUnit>();
                int nums = IntList.Count;
                for (int i = 0; i < nums; i++)
                {
                    // Defaults for an ID the player does not own: LV 1, ModifiedTime 0, no custom
                    // skills. For input "5,7" with 5 owned at LV 3, unit 5 keeps LV 3 and unit 7
                    // gets LV 1.
                    int lv = 1;
                    int modifiedTime = 0;
                    List<int> customSkillList = new List<int>();

                    var ownedUnit = (PlayerHasEquipItemUnit)GlobalFuncs.IDFindData(IntList[i], GlobalValues.GameValues.PlayerData.HasEquipmentList.ToArray(), false);
                    if (ownedUnit != null)
                    {
                        lv = ownedUnit.LV;
                        modifiedTime = ownedUnit.ModifiedTime;
                        customSkillList = ownedUnit.CustomSkillList;
                    }

                    UpdatePlayerEquipment vo = new UpdatePlayerEquipment();
                    EquipmentData equipmentData = (EquipmentData)GlobalFuncs.IDFindData(IntList[i], GlobalValues.GameValues.EquipmentDataArr, true);
                    // An ID missing from EquipmentDataArr restores the old buckets and throws. The
                    // property is assigned only after every ID passes, so it keeps its old value.
                    if (equipmentData == null)
                    {
                        GlobalValues.GameValues.HasEquipmentWithTypeList = copyList.ToList();
                        throw new Exception();
                    }
                    PlayerHasEquipItemUnit playerHasEquipItemUnitObj = new PlayerHasEquipItemUnit();
                    playerHasEquipItemUnitObj.ID = equipmentData.ID;
                    playerHasEquipItemUnitObj.CustomSkillList = customSkillList;
                    playerHasEquipItemUnitObj.LV = lv;
                    playerHasEquipItemUnitObj.ModifiedTime = modifiedTime;

                    // The unit returned by InitUnit, not the one built above, is what gets stored
                    // and bucketed.
                    playerHasEquipItemUnitObj = (PlayerHasEquipItemUnit)vo.InitUnit(playerHasEquipItemUnitObj.ID, playerHasEquipItemUnitObj);

                    DataObjList.Add(playerHasEquipItemUnitObj);
                    GlobalValues.GameValues.HasEquipmentWithTypeList[(int)GlobalFuncs.CheckEquipmentType(playerHasEquipItemUnitObj.ID)].Add(playerHasEquipItemUnitObj.ID);
                }
                propertyInfo.SetValue(obj, DataObjList);
            }
            else if (propertyInfo.PropertyType == typeof(List<PlayerHasJobUnit>))//資料型態為List
            {
                // Job units are only added through UpdatePlayerJob.Add; here the current list is
                // neither cleared nor replaced.
                List<int> IntList = varValue.Split(',').Select(int.Parse).ToList();
                int nums = IntList.Count;
                UpdatePlayerJob vo = new UpdatePlayerJob();
                for (int i = 0; i < nums; i++)
                {
                    vo.Add(ref GlobalValues.GameValues.PlayerData, IntList[i], false, null);
                }
            }
        }
    }
}
