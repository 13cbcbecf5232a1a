/*
 * Loads the game scene for the current language asynchronously as soon as this object starts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EmptyScene : MonoBehaviour {
	// Use this for initialization
	void Start () {
		if (GameData.showEnglishVersion) {
			SceneManager.LoadSceneAsync("Scene_Game_English");
		}else{
			SceneManager.LoadSceneAsync("Scene_Game_Chinese");
		}
	}
}
