using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Marks the clicked unit as chosen (not interactable) and the others as choosable.
/// </summary>
public class BtnCommonFunc
{
    /// <summary>Paged units: the others of the page that hold data become choosable.</summary>
    public void Toggle(GameObject[] units, int chosenIndex, int nowPage, int dataCount)
    {
        for (int i = 0; i < units.Length; i++)
        {
            if (units.Length * (nowPage - 1) + i < dataCount)
            {
                units[i].GetComponent<Button>().interactable = i != chosenIndex;
            }
        }
    }

    /// <summary>Units side by side: the clicked one and its siblings.</summary>
    public void Toggle(GameObject obj, Transform tra)
    {
        for (int i = 0; i < tra.parent.childCount; i++)
        {
            Button btn = tra.parent.GetChild(i).GetComponent<Button>();
            if (btn != null)
            {
                btn.interactable = tra.parent.GetChild(i).gameObject != obj;
            }
        }
    }
}
