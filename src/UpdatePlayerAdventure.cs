using System.Collections.Generic;

/// <summary>
/// Puts an ID into the player's list of adventures, once.
/// </summary>
public class UpdatePlayerAdventure : UpdatePlayerListParent
{
    protected override List<int> GetList(PlayerData playerData)
    {
        return playerData.HasAdventureList;
    }
}
