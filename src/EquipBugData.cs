/// <summary>
/// A bug level: Bugs from Min up to (not including) Max shows the body and wear images with
/// ImageSuffix.
/// </summary>
public class EquipBugData
{
    public int ID { get; set; }
    public int Min { get; set; }
    public int Max { get; set; }
    public string ImageSuffix { get; set; }
}
