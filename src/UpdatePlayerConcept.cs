using System.Collections.Generic;

/// <summary>
/// Puts an ID into the player's list of concepts, once.
/// </summary>
public class UpdatePlayerConcept : UpdatePlayerListParent
{
    protected override List<int> GetList(PlayerData playerData)
    {
        return playerData.HasConceptList;
    }
}
