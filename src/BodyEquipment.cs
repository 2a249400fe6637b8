/*
 * Body-slot equipment: the constructor picks the BODY slot, and equipping defers to the base
 * class.
 */
using UnityEngine;

public class BodyEquipment : EquipmentParent
{
    public BodyEquipment()
    {
        eqType = GlobalValues.GAME_PARAMETER.EquipmentType_ENUM.BODY;
    }

    public override void Equip(PlayerData PlayerData, int itemID)
    {
        base.Equip(PlayerData, itemID);
    }
}
