using UnityEngine.UI;

/// <summary>
/// Base of the button scripts: the object's Button calls OnBtn once a click. Buttons join when
/// they wake; a list joins its units again through addListener, handing them its data.
/// </summary>
public class BtnCtrlParent : MyMonoBehaviour
{
    protected virtual void Awake()
    {
        joinButton();
    }

    public virtual void addListener(object[] ht)
    {
        joinButton();
    }

    private void joinButton()
    {
        Button btn = GetComponent<Button>();
        if (btn != null)
        {
            btn.onClick.RemoveListener(OnBtn);
            btn.onClick.AddListener(OnBtn);
        }
    }

    public virtual void OnBtn()
    {
    }
}
