/*
 * Forwards a click on this object to UI_Playing.main_moreBtnClick.
 */
using UnityEngine;

public class main_MoreBtn : MonoBehaviour
{

    void OnClick()
    {
        UI_Playing.instance.main_moreBtnClick();
    }
}
