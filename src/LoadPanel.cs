/*
 * Builds the load screen's slot list. For each save slot index it fills a hashtable of display
 * keys, which the list base class applies to the unit at that position. The data is rebuilt from
 * the global save-file JSON nodes whenever the panel is enabled or the page changes.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class LoadPanel : CreateListParent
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
        // A slot with a parsed save shows its Date field and is interactable. An empty slot shows
        // the no-data text and is not interactable, so nothing can be loaded from it.
        if (GlobalValues.GameValues.SaveFileJSONNodeArr[index] != null)
        {
            MyStr = GlobalValues.GameValues.SaveFileJSONNodeArr[index]["Date"];
            hashtable.Add("TextmeshNotChangeFont_name", MyStr);
            hashtable.Add("active_TextmeshNotChangeFont_name", true);
            hashtable.Add("active_textmesh_noData", false);
            hashtable.Add("Interactable", true); //for Edit
        }
        else
        {
            hashtable.Add("active_TextmeshNotChangeFont_name", false);
            hashtable.Add("active_textmesh_noData", true);
            hashtable.Add("Interactable", false); //for Edit
        }

        string MyStr2 = "";

        // Labels are zero-padded to three digits from index-1: index 1 gives No.000, 11 gives
        // No.010 and 101 gives No.100. Index 0 becomes AUTO below.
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
            MyStr2 = (index-1).ToString();
        }

        MyStr = "No." + MyStr2;
        if (index == 0)
        {
            MyStr = "AUTO";
        }

        hashtable.Add("TextmeshNotChangeFont_number", MyStr);
        hashtable.Add("unitInteractable", true); //for Edit
        unit_lists_data.Add(hashtable);
    }

    protected override void dealMoreThanAllDataUnit()
    {
        Hashtable hashtable = new Hashtable();

        // Units past the last save file get activeAll false unless no-data units are set to show;
        // otherwise their hashtable stays empty.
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

    public void updateNewData()
    {
        initData();
        setAllData();
    }

}
