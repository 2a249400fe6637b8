/*
 * Plays the chosen face state on every animator under the Aino dressing object. The face name is
 * the dictionary key at the chosen index, taken in the dictionary's enumeration order by
 * ElementAt. It is played only on layers that hold a state with that name's hash.
 */
using System.Linq;
using UnityEngine;



//将本脚本的功能挂载到指定对象上。
public class BtnDressingFaceExecute : BtnCtrlParent
{
    public override void OnBtn()
    {
        var tempAnimator = GlobalValues.GameObjs.DressingObjsDict[GlobalValues.GameObjs.DressingObjsDict_ENUM.Aino].GetComponentsInChildren<Animator>();
        int length = tempAnimator.Length;
        for (int i = 0; i < length; i++)
        {
            int count = tempAnimator[i].layerCount;

            for (int j = 0; j < count; j++)
            {
                string tempFaceName = GlobalValues.GameValues.DressingFaceDict.ElementAt(GlobalValues.GameValues.ChosenDressingFaceIndex).Key;
                if (tempAnimator[i].HasState(j, Animator.StringToHash(tempFaceName)))
                {
                    tempAnimator[i].Play(tempFaceName, j);
                }

            }
        }



    }
}
