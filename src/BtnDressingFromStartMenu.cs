/*
 * Enters dressing mode from the start menu by setting the dressing flag and disabling every
 * main-camera behaviour outside the no-effect set. It then calls CallEnable on the dressing
 * panel's first child that is active in the hierarchy.
 */
using System.Linq;
using UnityEngine;

//将本脚本的功能挂载到指定对象上。
public class BtnDressingFromStartMenu : BtnCtrlParent
{
    public override void OnBtn()
    {
        GlobalValues.GameValues.IsDressing = true;

        var tempComponentList = Camera.main.GetComponents<Behaviour>();
        foreach (var tempCom in tempComponentList)
        {
            if (!GlobalValues.SYSTEM_PARAMETER.CAMERA_NONE_EFFECT_COMPONENT.Contains(tempCom.ToString()))
            {
                tempCom.enabled = false;
            }
        }

        var DressingChildrenCount = GlobalValues.GameObjs.DressingObjsDict[GlobalValues.GameObjs.DressingObjsDict_ENUM.DressingPanel].transform.childCount;
        for (int i = 0; i < DressingChildrenCount; i++)
        {
            if (GlobalValues.GameObjs.DressingObjsDict[GlobalValues.GameObjs.DressingObjsDict_ENUM.DressingPanel].transform.GetChild(i).gameObject.activeInHierarchy)
            {
                GlobalValues.GameObjs.DressingObjsDict[GlobalValues.GameObjs.DressingObjsDict_ENUM.DressingPanel].transform.GetChild(i).GetComponent<DressingPanel>().CallEnable();
                // Returning here means only the first active child is enabled; if no child is
                // active, no panel gets CallEnable.
                return;
            }
        }
    }
}
