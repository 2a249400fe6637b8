/*
 * Paged list of dressing backgrounds in which each page stands for one DressingBGList entry.
 * Turning the page records the chosen index and swaps the dressing background sprite, and the list
 * is rebuilt on enable and after every page change.
 */
using System.Collections;
using UnityEngine;

public class DressingBGPanel : CreateListParent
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
        commonInitData(GlobalValues.GameValues.DressingBGList.Count);
    }
    protected override void commonDealDataInfor(int index)
    {
        Hashtable ht = new Hashtable();
        ht.Add("TextMesh_Name", GlobalValues.GameValues.DressingBGList[index]);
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
        // pageNowNumber is 1-based, so page 3 selects DressingBGList[2]. The sprite key is the
        // entry's name in lower case, so SprResLoadDic keys must be lower case.
        GlobalValues.GameValues.ChosenDressingBGIndex = pageNowNumber - 1;
        GlobalValues.GameObjs.DressingObjsDict[GlobalValues.GameObjs.DressingObjsDict_ENUM.Dressing_BG]
            .GetComponent<UnityEngine.UI.Image>().sprite = GlobalValues.GameObjs.
            SprResLoadDic[GlobalValues.GameValues.DressingBGList[GlobalValues.GameValues.ChosenDressingBGIndex].ToLower()];
        updateNewData();
    }
    public void updateNewData()
    {
        initData();
        setAllData();
        base.OnEnable();
    }
}
