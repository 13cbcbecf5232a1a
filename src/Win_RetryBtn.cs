/*
 * Forwards a click on this object to UIController.win_retryBtnClick.
 */
using UnityEngine;

public class Win_RetryBtn : MonoBehaviour
{

    void OnClick()
    {
        UIController.instance.win_retryBtnClick();
    }
}
