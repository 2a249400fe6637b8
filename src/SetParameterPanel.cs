/*
 * Builds the god-mode parameter list. For each class in VarForGodMode.ClassType it adds one row
 * per public property and then per public field, skipping names in CanNotSetVarArr. Each row
 * carries the member name and its current value, read from the global PlayerData for that class
 * and from static members for the others. myData gets the declaring type's full name for each row
 * in the same order, so row i and myData[i] describe the same member.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class SetParameterPanel : CreateListParent
{
    public override void Awake()
    {
        List<System.Type> classType = new List<System.Type>();
        base.Awake();
        // Placeholder only; initData replaces myData with a List<string> on every enable.
        myData = classType;
    }

    protected override void OnEnable()
    {
        initData();
        setAllData();
    }

    void initData()
    {
        unit_lists_data = new List<Hashtable>();
        myData = new List<string>();
        int typeLen = GlobalValues.VarForGodMode.ClassType.Length;

        for (int i = 0; i < typeLen; i++)
        {
            object obj = null;
            if (GlobalValues.VarForGodMode.ClassType[i] == typeof(PlayerData))
            {
                obj = GlobalValues.GameValues.PlayerData;
            }

            MemberInfo[] infoArr = GlobalValues.VarForGodMode.ClassType[i].GetProperties();
            runAllClassVar(infoArr, ref unit_lists_data, obj);

            infoArr = GlobalValues.VarForGodMode.ClassType[i].GetFields();
            runAllClassVar(infoArr, ref unit_lists_data, obj);
        }
    }

    private void runAllClassVar(MemberInfo[] infoArr, ref List<Hashtable> unit_lists_data, object datas)
    {
        int len = 0;
        if (infoArr.Length != 0)
        {
            // The member kind is taken from the first element. This works because each call passes
            // the whole result of GetProperties or GetFields, and those arrays are PropertyInfo[]
            // or FieldInfo[] at run time, so the casts succeed.
            if (infoArr[0].MemberType == MemberTypes.Field)
            {
                len = ((FieldInfo[])infoArr).Length;
            }
            else if (infoArr[0].MemberType == MemberTypes.Property)
            {
                len = ((PropertyInfo[])infoArr).Length;
            }


            for (int j = 0; j < len; j++)
            {
                string varName = "";
                if (infoArr[0].MemberType == MemberTypes.Field)
                {
                    varName = ((FieldInfo)infoArr[j]).Name;
                }
                else if (infoArr[0].MemberType == MemberTypes.Property)
                {
                    varName = ((PropertyInfo)infoArr[j]).Name;
                }

                if (!GlobalValues.VarForGodMode.CanNotSetVarArr.Contains(varName))
                {
                    Hashtable ht = new Hashtable();
                    ht.Add("text_parameterNameAndNowValue", varName);
                    if (infoArr[0].MemberType == MemberTypes.Field)
                    {
                        // GetValue with a null target reads a static member; an instance member of
                        // a non-PlayerData class would throw here.
                        ht.Add("InputField_value", ((FieldInfo)infoArr[j]).GetValue(datas));
                    }
                    else if (infoArr[0].MemberType == MemberTypes.Property)
                    {
                        ht.Add("InputField_value", ((PropertyInfo)infoArr[j]).GetValue(datas));
                    }
                    ((List<string>)myData).Add(infoArr[j].DeclaringType.FullName);

                    unit_lists_data.Add(ht);
                }
            }
        }
    }

    public void updateNewData()
    {
        initData();
        setAllData();
    }
}
