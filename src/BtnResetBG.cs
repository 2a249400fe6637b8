/*
 * Restores the dressing background image to the loaded sprite stored under the fixed key
 * "bg_01_01".
 */
using UnityEngine;
using UnityEngine.UI;

//将本脚本的功能挂载到指定对象上。
public class BtnResetBG : BtnCtrlParent
{
    public override void OnBtn()
    {
        GlobalValues.GameObjs.DressingObjsDict[GlobalValues.GameObjs.DressingObjsDict_ENUM.Dressing_BG].GetComponent<Image>().sprite = GlobalValues.GameObjs.SprResLoadDic["bg_01_01"];
    }
}
