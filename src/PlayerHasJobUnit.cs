/// <summary>
/// A job the player has.
/// </summary>
public class PlayerHasJobUnit
{
    public int ID { get; set; }
    public int LV { get; set; } = 1;
}
