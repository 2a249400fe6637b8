/*
 * Applies the chosen camera effect entry to the main camera's behaviours. The entry "Clear All"
 * disables every behaviour not listed in the no-effect set. Any other entry flips the enabled
 * state of each behaviour whose ToString text equals it, so pressing twice restores the earlier
 * state.
 */
using System.Linq;
using UnityEngine;



//将本脚本的功能挂载到指定对象上。
public class BtnDressingEFExecute : BtnCtrlParent
{
    public override void OnBtn()
    {
        var tempComponentList = Camera.main.GetComponents<Behaviour>();
        foreach (var tempCom in tempComponentList)
        {
            if (GlobalValues.GameValues.DressingEFList[GlobalValues.GameValues.ChosenDressingEFIndex] == "Clear All")
            {
                if (!GlobalValues.SYSTEM_PARAMETER.CAMERA_NONE_EFFECT_COMPONENT.Contains(tempCom.ToString()))
                {
                    tempCom.enabled = false;
                }

            }
            else
            {
                // Matching is exact string equality, so an entry that matches no behaviour changes
                // nothing.
                if (GlobalValues.GameValues.DressingEFList[GlobalValues.GameValues.ChosenDressingEFIndex] == tempCom.ToString())
                {
                    if (tempCom.enabled)
                    {
                        tempCom.enabled = false;

                    }
                    else
                    {
                        tempCom.enabled = true;
                    }
                }
            }

        }
    }

}
