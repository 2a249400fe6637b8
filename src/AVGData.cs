/// <summary>
/// A story scene; its conversation's title ends in its ID.
/// </summary>
public class AVGData
{
    public int ID { get; set; }
}
