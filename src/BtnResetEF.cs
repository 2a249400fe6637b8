/*
 * Disables every main-camera behaviour not named in the no-effect set, the same reset the "Clear
 * All" effect entry performs.
 */
using System.Linq;
using UnityEngine;

//将本脚本的功能挂载到指定对象上。
public class BtnResetEF : BtnCtrlParent
{
    public override void OnBtn()
    {
        var tempComponentList = Camera.main.GetComponents<Behaviour>();
        foreach (var tempCom in tempComponentList)
        {
            if (!GlobalValues.SYSTEM_PARAMETER.CAMERA_NONE_EFFECT_COMPONENT.Contains(tempCom.ToString()))
            {
                tempCom.enabled = false;
            }
        }
    }
}
