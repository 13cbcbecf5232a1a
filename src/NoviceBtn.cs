/*
 * Forwards a click on this object to UI_Playing.levelChoose_NoviceBtnClick.
 */
using UnityEngine;

public class NoviceBtn : MonoBehaviour
{
    void OnClick()
    {
        UI_Playing.instance.levelChoose_NoviceBtnClick();
    }
}
