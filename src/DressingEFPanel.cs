/*
 * Paged list of camera filter effects from DressingEFList. A page change only records the chosen
 * index and rebuilds the list.
 */
using System.Collections;
using UnityEngine;

public class DressingEFPanel : CreateListParent
{
    public override void Awake()
    {
        base.Awake();
    }
    private void Start()
    {
    }

    void initData()
    {
        commonInitData(GlobalValues.GameValues.DressingEFList.Count);
    }
    protected override void commonDealDataInfor(int index)
    {
        Hashtable ht = new Hashtable();
        string item = GlobalValues.GameValues.DressingEFList[index];
        // "Clear All" is shown as is. Any other entry is shown without the "Main Camera (
        // CameraFilterPack_" prefix, and the length argument covers the rest of the string when
        // the prefix sits at position 0.
        if (item != "Clear All")
        {
            string strStart = "Main Camera ( CameraFilterPack_";
            int startIndex = item.IndexOf(strStart) + strStart.Length;
            string targetStr = item.Substring(startIndex, item.Length - strStart.Length);
            ht.Add("TextMesh_Name", targetStr);
        }
        else
        {
            ht.Add("TextMesh_Name", "Clear All");
        }
        unit_lists_data.Add(ht);
    }
    protected override void dealMoreThanAllDataUnit()
    {
        Hashtable ht = new Hashtable();
        if (is_show_the_no_data_unit == false)
        {
            // Padding slots past the last entry are hidden unless the panel is set to show empty
            // units.
            ht.Add("activeAll", false);
        }
        unit_lists_data.Add(ht);
    }
    protected override void OnEnable()
    {
        updateNewData();
    }

    public override void WhenPageChangeDo()
    {
        GlobalValues.GameValues.ChosenDressingEFIndex = pageNowNumber - 1;
        updateNewData();
    }
    public void updateNewData()
    {
        initData();
        setAllData();
        base.OnEnable();
    }
}
