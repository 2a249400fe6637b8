/*
 * Head-slot equipment that sets the HEAD slot type; Equip2 has an empty body.
 */
using UnityEngine;
using RotaryHeart.Lib.SerializableDictionary;

public class HeadEquipment : EquipmentParent
{
    public HeadEquipment()
    {
        eqType = GlobalValues.GAME_PARAMETER.EquipmentType_ENUM.HEAD;
    }

    public void Equip2(PlayerData PlayerData, int itemID)
    {
    }
}
