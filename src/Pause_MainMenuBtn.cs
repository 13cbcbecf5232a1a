/*
 * Forwards this object's OnClick to the UIController pause main-menu handler.
 */
using UnityEngine;

public class Pause_MainMenuBtn : MonoBehaviour {

    void OnClick()
    {
        UIController.instance.pause_mainMenuBtnClick();
    }
}
