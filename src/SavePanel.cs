/*
 * Builds the save screen's slot list the same way as the load screen. It fills one hashtable of
 * display keys per save slot from the global save-file JSON nodes and rebuilds on enable and on
 * page change. Here interactivity depends on the slot index, not on whether the slot holds data.
 * Disabling the panel also switches off the save execute button.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SavePanel : CreateListParent
{
    public override void Awake()
    {
        base.Awake();
    }

    private void initData()
    {
        //資料
        commonInitData(DataManager.SaveFileCount);
    }

    protected override void commonDealDataInfor(int index)
    {
        Hashtable hashtable = new Hashtable();

        string MyStr = "";
        // Unlike the load list, having data only changes which text is shown; it does not set
        // interactivity.
        if (GlobalValues.GameValues.SaveFileJSONNodeArr[index] != null)
        {
            MyStr = GlobalValues.GameValues.SaveFileJSONNodeArr[index]["Date"];
            hashtable.Add("TextmeshNotChangeFont_name", MyStr);
            hashtable.Add("active_TextmeshNotChangeFont_name", true);
            hashtable.Add("active_textmesh_noData", false);
        }
        else
        {
            hashtable.Add("active_TextmeshNotChangeFont_name", false);
            hashtable.Add("active_textmesh_noData", true);
        }

        string MyStr2 = "";
        if (index != 0 && (index <= 10))
        {
            MyStr2 = "00" + (index - 1).ToString();
        }
        else if (index <= (100) && (index > 10))
        {
            MyStr2 = "0" + (index - 1).ToString();
        }
        else
        {
            MyStr2 = (index - 1).ToString();
        }

        MyStr = "No." + MyStr2;
        if (index == 0)
        {
            MyStr = "AUTO";
        }

        hashtable.Add("TextmeshNotChangeFont_number", MyStr);
        // Slot 0, the AUTO slot, is not interactable for saving; every other slot is.
        if (index == 0)
        {
            hashtable.Add("Interactable", false);
        }
        else
        {
            hashtable.Add("Interactable", true);
        }

        hashtable.Add("unitInteractable", true); //for Edit
        unit_lists_data.Add(hashtable);
    }

    protected override void dealMoreThanAllDataUnit()
    {
        Hashtable hashtable = new Hashtable();

        if (!is_show_the_no_data_unit)
        {
            hashtable.Add("activeAll", false);
        }

        unit_lists_data.Add(hashtable);
    }

    protected override void OnEnable()
    {
        updateNewData();
        base.OnEnable();
    }

    public override void WhenPageChangeDo()
    {
        updateNewData();
    }

    private void OnDisable()
    {
        // Leaving the panel disables the execute save button, and it stays disabled until
        // something sets it interactable again.
        GlobalValues.GameObjs.SavePanelObjsDict[GlobalValues.GameObjs.SavePanelObjsDict_ENUM.SaveBtnExecute].GetComponent<Button>().interactable = false;
    }

    public void updateNewData()
    {
        initData();
        setAllData();
    }

}
