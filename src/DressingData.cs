using System.Collections.Generic;

/// <summary>
/// Outfits that show their names in the dressing room only once one AVG of a condition such as
/// "3or7" has been seen (0 needs none).
/// </summary>
public class DressingData
{
    public int ID { get; set; }
    public List<int> EquipmentIDList { get; set; } = new List<int>();
    public List<string> AVGList { get; set; } = new List<string>();
}
