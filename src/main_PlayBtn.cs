/*
 * Forwards a click on this object to UI_Playing.main_playBtnClick.
 */
using UnityEngine;

public class main_PlayBtn : MonoBehaviour
{
    void OnClick()
    {
        UI_Playing.instance.main_playBtnClick();
    }
}
