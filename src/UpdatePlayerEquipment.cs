/// <summary>
/// Owned outfits.
/// </summary>
public class UpdatePlayerEquipment
{
    /// <summary>Fills the owned unit from the outfit's EquipmentData.</summary>
    public object InitUnit(int id, PlayerHasEquipItemUnit unit)
    {
        EquipmentData data = (EquipmentData)GlobalFuncs.IDFindData(id, GlobalValues.GameValues.EquipmentDataArr, true);
        unit.ID = id;
        unit.Type = data.Type;
        return unit;
    }
}
