/*
 * Draws the screen width and height in a label at mid-height.
 */
using UnityEngine;

public class test : MonoBehaviour {

	float x = 1;

	void OnGUI(){
		GUI.Label(new Rect(0,Screen.height/2,200,100), "" + Screen.width + "  " + Screen.height);
	}
}
