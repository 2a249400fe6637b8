using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A message box: its yes and no buttons, in that order, and its message text.
/// </summary>
public class MsgBoxGetButton : MonoBehaviour
{
    public Button[] BtnArr;
    public TextMeshProUGUI MessageText;
}
