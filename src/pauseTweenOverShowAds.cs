/*
 * Counts pause fade-ins in GameData. From the second one on, each fade-in requests an interstitial
 * ad, and flag_FadeIn limits it to one count per fade.
 */
using UnityEngine;

public class pauseTweenOverShowAds : MonoBehaviour {
	
	public static pauseTweenOverShowAds instance;
	public bool flag_FadeIn;

	
	void Awake(){
		instance = this;
	}
	
	public void ShowAds () {

		if(flag_FadeIn){
			
			GameData.savepauseCount(GameData.pauseCount + 1);

			
			if(GameData.pauseCount >= 2){
				
				GameData.interShowAdmobIntertitial();
			}
			
			flag_FadeIn = false;
		}
	}
	
	
}
