/// <summary>
/// One outfit: its equipment type and the stats it adds while worn.
/// </summary>
public class EquipmentData
{
    public int ID { get; set; }
    public GlobalValues.GAME_PARAMETER.EquipmentType_ENUM Type { get; set; }
    public int Strength { get; set; }
    public int Drive { get; set; }
    public int Calculation { get; set; }
    public int Performance { get; set; }
}
