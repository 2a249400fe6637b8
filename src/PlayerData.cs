using System.Collections.Generic;

/// <summary>
/// One player's game: what a save file holds. The scripts read its members by name.
/// </summary>
public class PlayerData
{
    public string Name { get; set; }
    public string Date { get; set; }
    public int Bugs { get; set; }
    public bool IsDigital { get; set; }
    public int Strength { get; set; }
    public int StrengthBase { get; set; }
    public int Drive { get; set; }
    public int DriveBase { get; set; }
    public int Calculation { get; set; }
    public int CalculationBase { get; set; }
    public int Performance { get; set; }
    public int PerformanceBase { get; set; }
    /// <summary>The worn item of each equipment type, in EquipmentType_ENUM order.</summary>
    public List<int> EquipNowList { get; set; } = new List<int>();
    public List<PlayerHasEquipItemUnit> HasEquipmentList { get; set; } = new List<PlayerHasEquipItemUnit>();
    public List<string> HasTutorialList { get; set; } = new List<string>();
    public List<int> HasBackpackItemList { get; set; } = new List<int>();
    public List<int> HasConceptList { get; set; } = new List<int>();
    public List<int> HasJobList { get; set; } = new List<int>();
    public List<PlayerHasJobUnit> HasJobUnitList { get; set; } = new List<PlayerHasJobUnit>();
    public List<int> HasAdventureList { get; set; } = new List<int>();
    public List<int> HasAVGList { get; set; } = new List<int>();
}
