/*
 * Keeps only the in-game UI controller and country UI for the current language and enables the
 * kept controller's UI_Playing if it has one. The other language's two objects are destroyed.
 */
using UnityEngine;

/// <summary>
/// 检测用户语言，设置场景物体的状态
/// </summary>
public class CheckUserLanguageSet : MonoBehaviour
{

    private GameObject UIController_English;
    private GameObject Country_UI_English;

    private GameObject UIController_Chinese;
    private GameObject Country_UI_Chinese;

    void Awake()
    {
        // All four children must exist under this object with these names, or the .gameObject
        // access throws before any choice is made.
        UIController_English = transform.FindChild("UIController_English").gameObject;
        UIController_Chinese = transform.FindChild("UIController_Chinese").gameObject;
        Country_UI_Chinese = transform.FindChild("Country_UI_Chinese").gameObject;
        Country_UI_English = transform.FindChild("Country_UI_English").gameObject;

		// This reads the flag without calling GameData.init; if init has not run, the flag keeps
		// its initial false and the Chinese objects are kept.
		if (GameData.showEnglishVersion)
        {

            Destroy(UIController_Chinese);
            Destroy(Country_UI_Chinese);
            Country_UI_English.SetActive(true);
            UIController_English.SetActive(true);
			if (UIController_English.GetComponent<UI_Playing> () != null) {
				UIController_English.GetComponent<UI_Playing> ().enabled = true;
			}

        }
        else {

            Destroy(UIController_English);
            Destroy(Country_UI_English);
            Country_UI_Chinese.SetActive(true);
            UIController_Chinese.SetActive(true);
			if (UIController_Chinese.GetComponent<UI_Playing> () != null) {
				UIController_Chinese.GetComponent<UI_Playing> ().enabled = true;
			}

        }
    }
}
