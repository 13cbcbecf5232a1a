/*
 * Forwards a click to the own- or opponent-country item handler, chosen by numbers parsed from
 * this object's name.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemBtn : MonoBehaviour
{
    private int which_select; //1 - ownCountry_choose    2 - oppCountry_choose
    private int num;

    void Start()
    {
        // The character at index 2 picks the side, and the text from index 8 on is the item
        // number; any other side value makes clicks do nothing.
        which_select = int.Parse( transform.name.Remove( 0, 2 ).Remove( 1 ) );
        num = int.Parse( transform.name.Remove( 0, 8 ) );
    }

    void OnClick()
    {
        if(which_select == 1)
        {
            UI_Playing.instance.ownCountryChoose_ItemBtnClick(num);
        }

        if(which_select == 2)
        {
            UI_Playing.instance.oppCountryChoose_ItemBtnClick( num );
        }
    }
}
