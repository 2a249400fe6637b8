using System.Collections.Generic;

/// <summary>
/// Puts an ID into the player's list of AVGs seen, once.
/// </summary>
public class UpdatePlayerAVG : UpdatePlayerListParent
{
    protected override List<int> GetList(PlayerData playerData)
    {
        return playerData.HasAVGList;
    }
}
