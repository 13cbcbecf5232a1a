/*
 * Keeps only the loading UI that matches the device language: that child is activated with its
 * LoadingController enabled, and the other language's child is destroyed.
 */
using UnityEngine;

/// <summary>
/// 用户语言
/// </summary>
public class CheckUserLanguage : MonoBehaviour {

	private GameObject ui_English;
	private GameObject ui_Chinese;



	void Awake(){

		// Runs first so showEnglishVersion reflects the system language before the branch below.
		GameData.init ();

		ui_English = transform.FindChild ("UI_English").gameObject;
		ui_Chinese = transform.FindChild ("UI_Chinese").gameObject;

		if (GameData.showEnglishVersion) {


			Destroy (ui_Chinese);
			ui_English.SetActive (true);
			if (ui_English.GetComponent<LoadingController> () != null) {
				ui_English.GetComponent<LoadingController> ().enabled = true;
			}
		} else {

			Destroy (ui_English);
			ui_Chinese.SetActive (true);
			if (ui_Chinese.GetComponent<LoadingController> () != null) {
				ui_Chinese.GetComponent<LoadingController> ().enabled = true;
			}

		}
	}

}
