using System.Collections.Generic;
using UnityEngine.Events;

/// <summary>
/// Base of the classes that put an ID into one of the player's lists, once.
/// </summary>
public abstract class UpdatePlayerListParent
{
    protected abstract List<int> GetList(PlayerData playerData);

    public virtual void Add(ref PlayerData playerData, int id, bool isShowMsg, UnityAction callback)
    {
        List<int> list = GetList(playerData);
        if (!list.Contains(id))
        {
            list.Add(id);
            if (isShowMsg)
            {
                GlobalFuncs.SystemMsgAddWords(GetType().Name + ": " + id, GlobalValues.SYSTEM_PARAMETER.SYSTEM_MSG_ENUM.NOTHING);
            }
        }
        if (callback != null)
        {
            callback();
        }
    }
}
