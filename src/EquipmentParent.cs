/*
 * Shared equip routine for slot-specific equipment classes. Each subclass sets eqType in its
 * constructor to pick its slot in EquipNowList.
 */
using UnityEngine;
public abstract class EquipmentParent : ItemForSetAttrInterface, ItemInterface
{
    public string name { get; }
    public int ID { get; }
    /// <summary>
    /// Each access returns a new ItemSetAttr.
    /// </summary>
    public ItemSetAttr setAttr { get { return new ItemSetAttr(); } }
    protected GlobalValues.GAME_PARAMETER.EquipmentType_ENUM eqType;

    public virtual void Equip(PlayerData PlayerData, int itemID)
    {
        int nowEquipmentID = GlobalValues.GameValues.PlayerData.EquipNowList[(int)eqType];

        // Before initialization finishes, nothing is subtracted, so loading only adds. Afterwards
        // the old item's attributes are removed before the new item's are added, so bonuses do not
        // stack.
        if (GlobalValues.GameValues.IsInitFinish)//初始化後才將加的移除
        {
            setAttr.SetItemAttr(PlayerData, GlobalValues.GAME_PARAMETER.ItemDataType_ENUM.EQUIPMENT_DATAS,
                               nowEquipmentID,
                               GlobalValues.GeneralValues.ValueSet_ENUM.MINUS);
            GlobalValues.GameValues.PlayerData.EquipNowList[(int)eqType] = 0;
        }
        GlobalValues.GameValues.PlayerData.EquipNowList[(int)eqType] = itemID;
        setAttr.SetItemAttr(PlayerData, GlobalValues.GAME_PARAMETER.ItemDataType_ENUM.EQUIPMENT_DATAS, itemID,
            GlobalValues.GeneralValues.ValueSet_ENUM.PLUS);
        GlobalFuncs.ShowAllPlayerData();
    }
}
