/*
 * Forwards this object's OnClick to the UIController lose main-menu handler.
 */
using UnityEngine;

public class Lose_MainMenuBtn : MonoBehaviour {

    void OnClick()
    {
        UIController.instance.lose_mainMenuBtnClick();
    }
}
