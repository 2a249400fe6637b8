/*
 * Exposes game functions to Dialogue System Lua so that conversation conditions and scripts can
 * read and change player data. OnEnable registers each method under a Lua name, and
 * SymbolExtensions pulls the MethodInfo out of a lambda call expression. OnDisable unregisters the
 * same names, so the functions exist in Lua only while this component is enabled. The attribute
 * methods find PlayerData properties by name through reflection. An unknown name is reported both
 * to the in-game system message log and to the Unity console, together with the current
 * conversation title and dialogue entry ID.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Reflection;

using PixelCrushers.DialogueSystem;


//将本脚本的功能挂载到指定对象上。
public class MyLuaFunctions : MyMonoBehaviour
{
    // 待运行时用。
    private void Awake()
    {
    }

    // 激活时进行绑定。
    private void OnEnable()
    {
        // 可以给此方法增加新的形式参数。
        Lua.RegisterFunction("SetTalk", this,
            SymbolExtensions.GetMethodInfo(() =>
            // 指定这段代码执行的欲绑定的类名（对此类执行绑定）。
            SetTalk(string.Empty)
        ));
        Lua.RegisterFunction("GetPlayerAttr", this,
            SymbolExtensions.GetMethodInfo(() =>
            // 指定这段代码执行的欲绑定的类名（对此类执行绑定）。
            GetPlayerAttr(string.Empty)
        ));
        Lua.RegisterFunction("SetPlayerAttr", this,
            SymbolExtensions.GetMethodInfo(() =>
            // 指定这段代码执行的欲绑定的类名（对此类执行绑定）。
            SetPlayerAttr(string.Empty, string.Empty)
        ));
        Lua.RegisterFunction("HasID", this,
            SymbolExtensions.GetMethodInfo(() =>
            HasID(string.Empty, string.Empty)
        ));


        Lua.RegisterFunction("ChangeActorName", this,
        SymbolExtensions.GetMethodInfo(() =>
        ChangeActorName(string.Empty, string.Empty)
        ));
        Lua.RegisterFunction("CheckR18", this,
        SymbolExtensions.GetMethodInfo(() =>
        CheckR18()
        ));
    }

    // 将Lua函数从Dialogue System中解除绑定。
    private void OnDisable()
    {
        // These names must match the ones registered in OnEnable; a name left out here would
        // remain registered after the component is disabled.
        Lua.UnregisterFunction("SetTalk");
        Lua.UnregisterFunction("GetPlayerAttr");
        Lua.UnregisterFunction("SetPlayerAttr");
        Lua.UnregisterFunction("HasID");
        Lua.UnregisterFunction("ChangeActorName");
        Lua.UnregisterFunction("CheckR18");

    }

    /// <summary>
    /// Leaves player name-entry mode and makes the talk frame fully visible through its CanvasGroup
    /// alpha, then hands the rename to GlobalFuncs.ChangeActorName.
    /// </summary>
    public void ChangeActorName(string actorName, string newDisplayName)
    {
        GlobalValues.GameValues.IsInPlayerTypeNameMode = false;
        var tempObj = GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.MenuAndTalkFrame];
        tempObj.GetComponent<CanvasGroup>().alpha = 1;


        GlobalFuncs.ChangeActorName(actorName, newDisplayName);
    }

    //自己写的。
    public static void SetTalk(string value)
    {
        // Conversation Lua can read the value afterwards as the Dialogue System variable "Talk".
        DialogueLua.SetVariable("Talk", value);
    }

    /// <summary>
    /// Reads a PlayerData property by name and returns 0 after reporting an error when no public
    /// property has that name. The boxed value is unboxed straight to int, so the property has to
    /// be an int.
    /// </summary>
    public int GetPlayerAttr(string attrName)
    {
        int result = 0;
        var property = typeof(PlayerData).GetProperty(attrName);
        if (property == null)
        {
            // Building the message reads the current conversation state's subtitle entry, so it
            // depends on a conversation being active.
            string temp = "Dialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的[孩子]有關的Condition裡的GetPlayerAttr輸入錯的屬性:" + attrName;
            GlobalFuncs.SystemMsgAddWords(temp, GlobalValues.SYSTEM_PARAMETER.SYSTEM_MSG_ENUM.ERROR);

            Debug.LogError(temp);
        }
        else
        {
            result = (int)property.GetValue(GlobalValues.GameValues.PlayerData);
        }

        return result;
    }

    /// <summary>
    /// Sets or adjusts a PlayerData property from text. If the text contains '+' or '-', the parsed
    /// number is added to the current value; otherwise it replaces the value. E.g. on an int
    /// holding 10, "5" gives 5, "+5" gives 15 and "-3" gives 7.
    /// </summary>
    public void SetPlayerAttr(string attrName, string varValue)
    {
        var property = typeof(PlayerData).GetProperty(attrName);
        if (property == null)
        {
            string temp = "Dialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的[孩子]有關的Condition裡的GetPlayerAttr輸入錯的屬性:" + attrName;
            GlobalFuncs.SystemMsgAddWords(temp, GlobalValues.SYSTEM_PARAMETER.SYSTEM_MSG_ENUM.ERROR);
            Debug.LogError(temp);
            return;
        }
        // The splits only detect sign characters; the number itself is parsed later from the whole
        // string, sign included.
        var plusArr = varValue.Split('+');
        var reduceArr = varValue.Split('-');
        bool isChangeToUpdateAttr = false;
        if (plusArr.Length > 1)
        {
            isChangeToUpdateAttr = true;
        }
        else if (reduceArr.Length > 1)
        {
            isChangeToUpdateAttr = true;
        }



        // A property of any type other than these five falls through unchanged, though the display
        // below still refreshes.
        switch (property.PropertyType)
        {
            case Type intType when intType == typeof(int):
                {
                    int oldValue = (int)property.GetValue(GlobalValues.GameValues.PlayerData);
                    if (!isChangeToUpdateAttr)
                    {
                        oldValue = 0;
                    }
                    // Int properties are parsed as a float with invariant culture and then
                    // truncated toward zero, so "+2.7" adds 2 and "-2.7" subtracts 2.
                    int newValue = (int)(float.Parse(varValue, System.Globalization.CultureInfo.InvariantCulture));
                    // delta is the real change to the property; e.g. a plain "5" over a value of
                    // 10 gives 0 + 5 − 10 = −5, and this same amount goes to the derived stat.
                    int delta = oldValue + newValue - (int)property.GetValue(GlobalValues.GameValues.PlayerData);
                    property.SetValue(GlobalValues.GameValues.PlayerData, oldValue + newValue);

                    // Changing a *Base stat also adds the same change to its derived stat, so the
                    // two stay in step.
                    if (attrName == "StrengthBase")
                    {
                        GlobalValues.GameValues.PlayerData.Strength += delta;
                    }
                    else if (attrName == "DriveBase")
                    {
                        GlobalValues.GameValues.PlayerData.Drive += delta;
                    }
                    else if (attrName == "CalculationBase")
                    {
                        GlobalValues.GameValues.PlayerData.Calculation += delta;
                    }
                    else if (attrName == "PerformanceBase")
                    {
                        GlobalValues.GameValues.PlayerData.Performance += delta;
                    }
                }
                break;
            case Type stringType when stringType == typeof(string):
                {
                    property.SetValue(GlobalValues.GameValues.PlayerData, varValue);
                }
                break;
            case Type boolType when boolType == typeof(bool):
                {
                    // Convert.ToBoolean accepts only "true" or "false", ignoring case; any other
                    // text throws FormatException.
                    property.SetValue(GlobalValues.GameValues.PlayerData, Convert.ToBoolean(varValue));
                }
                break;
            case Type floatType when floatType == typeof(float):
                {
                    float oldValue = (float)property.GetValue(GlobalValues.GameValues.PlayerData);
                    if (!isChangeToUpdateAttr)
                    {
                        oldValue = 0;
                    }

                    // Float and double follow the same add-or-replace rule as int but keep
                    // fractions.
                    property.SetValue(GlobalValues.GameValues.PlayerData, oldValue + (float.Parse(varValue, System.Globalization.CultureInfo.InvariantCulture)));
                }
                break;
            case Type doubleType when doubleType == typeof(double):
                {
                    double oldValue = (double)property.GetValue(GlobalValues.GameValues.PlayerData);
                    if (!isChangeToUpdateAttr)
                    {
                        oldValue = 0;
                    }

                    property.SetValue(GlobalValues.GameValues.PlayerData, oldValue + (double.Parse(varValue, System.Globalization.CultureInfo.InvariantCulture)));
                }
                break;
        }


        GlobalFuncs.ShowAllPlayerData();

    }

    /// <summary>
    /// Checks a List&lt;int&gt; property of PlayerData against a condition string. '&amp;'
    /// separates groups that must all match, and "or" in any case separates alternatives within a
    /// group, any one of which satisfies it. E.g. "3&amp;5or7" is true when the list holds 3 and
    /// also holds 5 or 7. An unknown property name is reported and the method returns true.
    /// </summary>
    public bool HasID(string playerHasIDListStr, string idStr)
    {
        bool result = true;
        var ContainArr = idStr.Split('&');



        var property = typeof(PlayerData).GetProperty(playerHasIDListStr);
        if (property == null)
        {
            string temp = "Dialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的[孩子]有關的Condition裡的HasID[第一格]輸入錯的屬性:" + playerHasIDListStr;
            GlobalFuncs.SystemMsgAddWords(temp, GlobalValues.SYSTEM_PARAMETER.SYSTEM_MSG_ENUM.ERROR);

            Debug.LogError(temp);
        }
        else
        {
            // The cast requires the named property to be a List<int>.
            List<int> list = (List<int>)property.GetValue(GlobalValues.GameValues.PlayerData);

            int length1 = ContainArr.Length;
            for (int i = 0; i < length1; i++)
            {

                int[] ContainArr2 = null;
                try
                {
                    // int.Parse accepts surrounding spaces, so "5 or 7" parses the same as "5or7".
                    ContainArr2 = Regex.Split(ContainArr[i], "or", RegexOptions.IgnoreCase).Select(int.Parse).ToArray();
                }
                catch (Exception ex)
                {
                    // An empty array makes the inner loop skip, so a group that fails to parse is
                    // reported but does not turn the result false.
                    ContainArr2 = new int[0];

                    string temp = ex + "\n" + "Dialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的[孩子]有關的Condition裡的HasID[第二格]輸入錯的格式:" + idStr;
                    GlobalFuncs.SystemMsgAddWords(temp, GlobalValues.SYSTEM_PARAMETER.SYSTEM_MSG_ENUM.ERROR);

                    Debug.LogError(temp);

                }

                int length2 = ContainArr2.Length;
                for (int j = 0; j < length2; j++)
                {
                    if (list.Contains(ContainArr2[j]))
                    {
                        break;

                    }
                    else
                    {
                        // The result turns false only after every alternative in a group misses;
                        // later groups still run but cannot set it back to true.
                        if (j == length2 - 1)
                        {
                            result = false;
                        }
                    }

                }

            }
        }
        return result;
    }

    /// <summary>
    /// Returns the global R18 flag so that Lua conditions can branch on it.
    /// </summary>
    public bool CheckR18()
    {

        return GlobalValues.GameValues.IsR18;
    }

}
