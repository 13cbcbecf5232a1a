/*
 * Forwards a click on this object to UI_Playing.select_backBtnClick.
 */
using UnityEngine;

public class Select_backBtn : MonoBehaviour
{
    void OnClick()
    {
        UI_Playing.instance.select_backBtnClick();
    }
}
