using System.Collections.Generic;
using UnityEngine.Events;

/// <summary>
/// Puts a job into HasJobList and its unit into HasJobUnitList, once.
/// </summary>
public class UpdatePlayerJob : UpdatePlayerListParent
{
    protected override List<int> GetList(PlayerData playerData)
    {
        return playerData.HasJobList;
    }

    public override void Add(ref PlayerData playerData, int id, bool isShowMsg, UnityAction callback)
    {
        if (!playerData.HasJobUnitList.Exists(x => x.ID == id))
        {
            playerData.HasJobUnitList.Add(new PlayerHasJobUnit { ID = id });
        }
        base.Add(ref playerData, id, isShowMsg, callback);
    }
}
