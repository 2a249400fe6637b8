using System.Collections.Generic;

/// <summary>
/// What was reached across every game: the AVGs seen.
/// </summary>
public class AchievementData
{
    public List<int> AVGList { get; set; } = new List<int>();
}
