/*
 * Paged list of faces from DressingFaceDict, labelled with each entry's value. A page change
 * stores pageNowNumber - 1 as ChosenDressingFaceIndex (page 1 gives index 0) and rebuilds.
 */
using System.Collections;
using System.Linq;
using UnityEngine;

public class DressingFacePanel : CreateListParent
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
        commonInitData(GlobalValues.GameValues.DressingFaceDict.Count);
    }
    protected override void commonDealDataInfor(int index)
    {
        Hashtable ht = new Hashtable();
        ht.Add("TextMesh_Name", GlobalValues.GameValues.DressingFaceDict.
            ElementAt(index).Value);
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
        GlobalValues.GameValues.ChosenDressingFaceIndex = pageNowNumber - 1;
        updateNewData();
    }
    public void updateNewData()
    {
        initData();
        setAllData();
        // Runs last, so the base enable step sees the freshly built unit data.
        base.OnEnable();
    }
}
