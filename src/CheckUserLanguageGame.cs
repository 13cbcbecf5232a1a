/*
 * Keeps one child UI root, English or Chinese per GameData.showEnglishVersion, destroys the other,
 * then activates the kept root and enables its UIController when present.
 */
using UnityEngine;

public class CheckUserLanguageGame : MonoBehaviour {
	
	private GameObject ui_English;
	
	private GameObject ui_Chinese;
	
	void Awake(){
		ui_English = transform.FindChild("UIController_English").gameObject;
		ui_Chinese = transform.FindChild("UIController_Chinese").gameObject;
		if(GameData.showEnglishVersion){
			Destroy(ui_Chinese);
			ui_English.SetActive(true);
			if(ui_English.GetComponent<UIController>() != null){
				ui_English.GetComponent<UIController>().enabled = true;
			}
		}else{
			Destroy(ui_English);
			ui_Chinese.SetActive(true);
			if(ui_Chinese.GetComponent<UIController>() != null){
				ui_Chinese.GetComponent<UIController>().enabled = true;
			}
		}	
	}

}
