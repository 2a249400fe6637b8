using System.Collections.Generic;

/// <summary>
/// Puts an ID into the player's list of backpack items, once.
/// </summary>
public class UpdatePlayerBackpackItem : UpdatePlayerListParent
{
    protected override List<int> GetList(PlayerData playerData)
    {
        return playerData.HasBackpackItemList;
    }
}
