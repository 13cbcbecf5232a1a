/*
 * Forwards a click on this object to UIController.win_mainMenuBtnClick.
 */
using UnityEngine;

public class Win_MainMenuBtn : MonoBehaviour
{

    void OnClick()
    {
        UIController.instance.win_mainMenuBtnClick();
    }
}
