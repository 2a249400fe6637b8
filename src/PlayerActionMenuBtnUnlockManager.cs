using RotaryHeart.Lib.SerializableDictionary;
using UnityEngine;

/// <summary>
/// 玩家互動按鈕解鎖管理
/// </summary>
public class PlayerActionMenuBtnUnlockManager : GameObjParent
{
}
