/*
 * Limbs-slot equipment: the constructor picks the LIMBS slot, and Equip defers to the base
 * routine.
 */
using UnityEngine;

public class LimbsEquipment : EquipmentParent
{
    public LimbsEquipment()
    {
        eqType = GlobalValues.GAME_PARAMETER.EquipmentType_ENUM.LIMBS;
    }

    public override void Equip(PlayerData PlayerData, int itemID)
    {
        base.Equip(PlayerData, itemID);
    }
}
