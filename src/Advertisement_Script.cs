/*
 * Fetches the running Android activity from UnityPlayer on startup, so GameData can call Java
 * methods on it; elsewhere it stays null.
 */
using UnityEngine;

public class Advertisement_Script : MonoBehaviour {

	AndroidJavaClass jc;
	public static AndroidJavaObject currentActivity;

	void Awake(){
		if (Application.platform == RuntimePlatform.Android) {
			jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			currentActivity = jc.GetStatic<AndroidJavaObject> ("currentActivity");
			
		}
    }
}
