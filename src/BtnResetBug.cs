//将本脚本的功能挂载到指定对象上。
public class BtnResetBug : BtnCtrlParent
{
    public override void OnBtn()
    {
        // Bugs goes back to 100 before the images are rechecked for the worn body and wear.
        GlobalValues.GameValues.PlayerData.Bugs = 100;

        GlobalFuncs.CheckEquipBug(GlobalValues.GameValues.PlayerData.EquipNowList[(int)GlobalValues.GAME_PARAMETER.EquipmentType_ENUM.BODY],
            GlobalValues.GameValues.PlayerData.EquipNowList[(int)GlobalValues.GAME_PARAMETER.EquipmentType_ENUM.WEAR]);


    }
}
