/*
 * Forwards a click on this object to UI_Playing.levelChange_HardBtnClick.
 */
using UnityEngine;

public class HardBtn : MonoBehaviour
{

    void OnClick()
    {
        UI_Playing.instance.levelChange_HardBtnClick();
    }
}
