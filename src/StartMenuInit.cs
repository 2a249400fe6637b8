/// <summary>
/// The start menu.
/// </summary>
public class StartMenuInit : MyMonoBehaviour
{
    /// <summary>The start menu's texts in the current language.</summary>
    public static void UILang()
    {
        GameInit.SetUIText(GlobalValues.GameObjs.StartMenuObj);
    }
}
