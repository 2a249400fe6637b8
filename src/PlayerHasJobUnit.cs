/// <summary>
/// A job the player has.
/// </summary>
public class PlayerHasJobUnit
{
    public int ID { get; set; }
    public int LV { get; set; } = 1;

    /// <summary>The ID, as the god mode panel shows and takes it.</summary>
    public override string ToString()
    {
        return ID.ToString();
    }
}
