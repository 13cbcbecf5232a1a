/*
 * Forwards a click on this object to UI_Playing.levelChange_backBtnClick.
 */
using UnityEngine;

public class LevelChoose_backBtn : MonoBehaviour
{

    void OnClick()
    {
        UI_Playing.instance.levelChange_backBtnClick();
    }
}
