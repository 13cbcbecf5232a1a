/*
 * Forwards a click on this object to UI_Playing.main_helpBtnClick.
 */
using UnityEngine;

public class main_HelpBtn : MonoBehaviour
{
    void OnClick()
    {
        UI_Playing.instance.main_helpBtnClick();
    }
}
