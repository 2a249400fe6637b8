/*
 * Saves the game on click, then refreshes the save panel so its slot list shows the new data.
 */
using UnityEngine;
using Doozy.Engine.Settings;

public class BtnSaveExecute : BtnCtrlParent
{
    public override void OnBtn()
    {
        GlobalValues.GameValues.DataManager.Save(false);
        GlobalValues.GameObjs.SavePanelObjsDict[GlobalValues.GameObjs.SavePanelObjsDict_ENUM.SavePanel].GetComponent<SavePanel>().updateNewData();
    }
}
