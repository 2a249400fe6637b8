/// <summary>
/// Adds or subtracts an item's stats to the player's.
/// </summary>
public class ItemSetAttr
{
    public void SetItemAttr(PlayerData playerData, GlobalValues.GAME_PARAMETER.ItemDataType_ENUM dataType, int itemID,
        GlobalValues.GeneralValues.ValueSet_ENUM valueSet)
    {
        // Looks the ID up without an error message, and returns unchanged when it is missing.
        EquipmentData data = (EquipmentData)GlobalFuncs.IDFindData(itemID, GlobalValues.GameValues.EquipmentDataArr, false);
        if (data == null)
        {
            return;
        }
        // Each stat moves by the item's value; for example, MINUS with an item Strength of 3 takes
        // 3 off.
        int sign = valueSet == GlobalValues.GeneralValues.ValueSet_ENUM.PLUS ? 1 : -1;
        playerData.Strength += sign * data.Strength;
        playerData.Drive += sign * data.Drive;
        playerData.Calculation += sign * data.Calculation;
        playerData.Performance += sign * data.Performance;
    }
}
