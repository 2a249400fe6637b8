using System.Collections.Generic;

/// <summary>
/// An outfit the player owns.
/// </summary>
public class PlayerHasEquipItemUnit
{
    public int ID { get; set; }
    public GlobalValues.GAME_PARAMETER.EquipmentType_ENUM Type { get; set; }
    public int LV { get; set; } = 1;
    public int ModifiedTime { get; set; }
    public List<int> CustomSkillList { get; set; } = new List<int>();

    /// <summary>The ID, as the god mode panel shows and takes it.</summary>
    public override string ToString()
    {
        return ID.ToString();
    }
}
