/*
 * Runs a tutorial by key when clicked, but only while tutorial button clicks are allowed. With the
 * check flag set, it skips keys already recorded in the player's tutorial list.
 */
using UnityEngine;
using UnityEngine.UI;
using PixelCrushers.DialogueSystem;
using System.Linq;
using PixelCrushers;

public class BtnExecuteTutorial : BtnCtrlParent
{
    public string TutorialKey = "";

    /// <summary>
    /// When true, a key already in HasTutorialList is not run again.
    /// </summary>
    public bool IsCheckHasTutorialList = false;


    public override void OnBtn()
    {
        if (GlobalValues.GameValues.isCouldBtnTutorialClick == true)
        {
            if (IsCheckHasTutorialList == false)
            {
                GlobalValues.GameValues.TutorialObj.Execute(TutorialKey);
            }
            else
            {
                if (!GlobalValues.GameValues.PlayerData.HasTutorialList.Contains(TutorialKey))
                {
                    GlobalValues.GameValues.TutorialObj.Execute(TutorialKey);
                }
            }
        }
    }


}
