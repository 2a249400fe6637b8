/*
 * Leaves dressing mode by clearing the dressing flag and resetting the main camera's behaviours
 * outside the no-effect set. Behaviours in the digital-effect set are enabled when player data
 * exists and is marked digital, and all others are disabled. The menu animation then starts.
 */
using System.Linq;
using UnityEngine;

//将本脚本的功能挂载到指定对象上。
public class BtnDressingExit : BtnCtrlParent
{
    public override void OnBtn()
    {
        GlobalValues.GameValues.IsDressing = false;

        var tempComponentList = Camera.main.GetComponents<Behaviour>();
        foreach (var tempCom in tempComponentList)
        {
            if (!GlobalValues.SYSTEM_PARAMETER.CAMERA_NONE_EFFECT_COMPONENT.Contains(tempCom.ToString()))
            {
                if (GlobalValues.GameValues.PlayerData != null && GlobalValues.GameValues.PlayerData.IsDigital && GlobalValues.SYSTEM_PARAMETER.CAMERA_EFFECT_DIGITAL_COMPONENT.Contains(tempCom.ToString()))
                {
                    tempCom.enabled = true;
                }
                else
                {
                    tempCom.enabled = false;
                }
            }
        }
        GlobalFuncs.StartMenuAnime();
    }
}
