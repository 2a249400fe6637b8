/*
 * Resets the face on every animator under the Aino dressing object by playing two fixed states on
 * each layer that contains them.
 */
using UnityEngine;



//将本脚本的功能挂载到指定对象上。
public class BtnResetFace : BtnCtrlParent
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
                // Both checks run on every layer, so a layer holding both states receives both
                // Play calls in this order.
                if (tempAnimator[i].HasState(j, Animator.StringToHash("AN_1001_1")))
                {
                    //Clear all effects.
                    tempAnimator[i].Play("AN_1001_1", j);
                }

                if (tempAnimator[i].HasState(j, Animator.StringToHash("AN_2001_0")))
                {
                    //Reset black effect.
                    tempAnimator[i].Play("AN_2001_0", j);
                }
            }
        }
    }
}
