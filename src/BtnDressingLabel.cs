/*
 * Marks this tab button as selected among its siblings: it becomes non-interactable while every
 * other sibling's Button becomes interactable, so exactly one tab is disabled.
 */
using UnityEngine.UI;

//将本脚本的功能挂载到指定对象上。
public class BtnDressingLabel : BtnCtrlParent
{
    public override void OnBtn()
    {

        var tempCount = CachedTransform().parent.childCount;
        for (int i = 0; i < tempCount; i++)
        {
            if (CachedTransform().GetSiblingIndex() == i)
            {
                CachedGameObject().GetComponent<Button>().interactable = false;
            }
            else
            {
                CachedTransform().parent.GetChild(i).gameObject.GetComponent<Button>().interactable = true;
            }
        }
    }
}
