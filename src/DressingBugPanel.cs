/*
 * Paged list of bug variants from DressingBugDict, labelled with each entry's value. Turning to a
 * page sets PlayerData.Bugs to that entry's key, re-checks the equipped BODY and WEAR items
 * against it, and then rebuilds the list.
 */
using System.Collections;
using System.Linq;
using UnityEngine;

public class DressingBugPanel : CreateListParent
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
        commonInitData(GlobalValues.GameValues.DressingBugDict.Count);
    }
    protected override void commonDealDataInfor(int index)
    {
        Hashtable ht = new Hashtable();
        // ElementAt walks the dictionary in enumeration order, so the label for row index and the
        // key chosen for page index+1 come from the same position.
        ht.Add("TextMesh_Name", GlobalValues.GameValues.DressingBugDict.ElementAt(index).Value);
        unit_lists_data.Add(ht);
    }
    protected override void dealMoreThanAllDataUnit()
    {
        Hashtable ht = new Hashtable();
        if (is_show_the_no_data_unit == false)
        {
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
        GlobalValues.GameValues.ChosenDressingBugIndex = pageNowNumber - 1;
        GlobalValues.GameValues.PlayerData.Bugs = GlobalValues.GameValues.DressingBugDict.ElementAt
            (GlobalValues.GameValues.ChosenDressingBugIndex).Key;
        GlobalFuncs.CheckEquipBug(GlobalValues.GameValues.PlayerData.EquipNowList[(int)GlobalValues.GAME_PARAMETER.EquipmentType_ENUM.BODY],
            GlobalValues.GameValues.PlayerData.EquipNowList[(int)GlobalValues.GAME_PARAMETER.EquipmentType_ENUM.WEAR]);
        updateNewData();
    }
    public void updateNewData()
    {
        initData();
        setAllData();
        base.OnEnable();
    }
}
