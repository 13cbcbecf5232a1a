/*
 * Forwards a click on this object to UI_Playing.main_setBtnClick.
 */
using UnityEngine;

public class main_SetBtn : MonoBehaviour
{
    void OnClick()
    {
        UI_Playing.instance.main_setBtnClick();
    }
}
