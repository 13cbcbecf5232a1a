/*
 * Forwards a click on this object to UI_Playing.help_ClickBtnClick.
 */
using UnityEngine;

public class ClickBtn : MonoBehaviour
{
    void OnClick()
    {
        UI_Playing.instance.help_ClickBtnClick();
    }
}
