/*
 * Drives the front-end menu: main, settings, help, difficulty choice, own-country and opponent
 * pickers, and the quit dialog. A screen is hidden by moving its root to y=3000, and the next one
 * is shown by playing a position or scale tween. _currenScene records which screen is up, and both
 * the Escape key and the back buttons use it to choose the step back. Each transition calls
 * changeTweenState, which blocks every handler for 0.53 seconds. Picking an opponent saves the
 * choices to GameData and loads the game scene asynchronously behind a loading screen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

public class UI_Playing : MonoBehaviour {

	/// <summary>
	/// Set in Awake, so it points at the last UI_Playing to wake.
	/// </summary>
	public static UI_Playing instance;

	/// <summary>
	/// Starts as main through resetMain. Update and select_backBtnClick read it to pick the back
	/// step, and each navigation handler sets it to the screen it just opened.
	/// </summary>
	private currentScene _currenScene;


	/// <summary>
	/// Set by changeTweenState and cleared by TweenPlayOver 0.53 seconds later. Every handler
	/// except the two "more games" ones returns early while it is true, so clicks during a
	/// transition are dropped.
	/// </summary>
	private bool	flag_TweenIsPlaying;
	private GameObject main1, main2;
	private TweenPosition main1_tween, main2_tween;
	
	private GameObject set1, set2;
	private TweenScale set1_scaleTween, set2_scaleTween;
	
	private GameObject help1;
	private TweenPosition help1_tween;
	private TweenScale help1_scaleTween;
	
	private GameObject levelChoose1, levelChoose2;
	private TweenPosition levelChoose1_tween, levelChoose2_tween;

	private GameObject quit1;
	private TweenPosition quit1_tween;

	private GameObject selectCountryBackBtn;
	private TweenPosition selectCountryBackBtn_tween;


	private GameObject selectCamObj;
	
	private GameObject SelectCountOffset, SelectOpponentOffset;
	private TweenPosition SelectCountOffset_tween,SelectOpponentOffset_tween;

	
	private GameObject set_soundOn, set_soundOff;
	private GameObject set_vibrateOn, set_vibrateOff;
	private GameObject set_followCameraOn, set_followCameraOff;
	

	/// <summary>
	/// Help page counter: 0 on the first page, 1 on the second.
	/// </summary>
	private int help_flagClickCount;
	GameObject help_label1, help_label2;
	private UILabel help_index;


	/// <summary>
	/// Filled in Awake with nine entries each, so list index i holds the objects numbered i+2
	/// (index 0 is No2_Lock2 and No2_Item2).
	/// </summary>
	private List<GameObject> locks = new List<GameObject>();
	private List<UISprite> oppItems = new List<UISprite>();
	
	
	private GameObject loading1, loading2, black;
	
	
	/// <summary>
	/// Used by loadScene: async is the load, flag_jindu the real percent, and flag_displayjindu the
	/// animated percent shown.
	/// </summary>
	private AsyncOperation async;
	private int flag_jindu;
	private float flag_displayjindu;

	void Awake () {

		Input.multiTouchEnabled = false;

		instance = this;
		// Invoke and the tweens run on scaled time, so a zero time scale would freeze the
		// 0.53-second input lock.
		Time.timeScale = 1;
		
		//界面初始化
		main1 = transform.FindChild ("Panel_Main/MainScene1/GameObject").gameObject;
		main2 = transform.FindChild ("Panel_Main/MainScene2/GameObject").gameObject;
		set1 = transform.FindChild ("Panel_Set/SettingScene1/GameObject").gameObject;
		set2 = transform.FindChild ("Panel_Set/SettingScene2/GameObject").gameObject;
		help1 = transform.FindChild ("Panel_Help/Help/GameObject").gameObject;
		levelChoose1 = transform.FindChild ("Panel_LevelChoose/LevelChoose1/GameObject").gameObject;
		levelChoose2 = transform.FindChild ("Panel_LevelChoose/LevelChoose2/GameObject").gameObject;
		quit1 = transform.FindChild ("Panel_Quit/QuitScene/GameObject").gameObject;
		black = transform.FindChild ("Panel_Quit/QuitScene/black").gameObject;

		selectCountryBackBtn = transform.FindChild ("Panel_SelectCountry/SeletCountry/GameObject").gameObject;


		// GameObject.Find only sees active objects, so these must be active at this point. reset
		// deactivates selectCamObj afterwards, which is why this lookup has to run first.
		selectCamObj = GameObject.Find ("Camera_viewUI");

		SelectCountOffset = GameObject.Find ("SelectCountOffset");
		SelectOpponentOffset = GameObject.Find ("SelectOpponentOffset");

		
		// i runs from 2 to 10, giving nine lookups per loop.
		for (int i = 2; i<11;i++) {
			locks.Add(GameObject.Find ("No2_Lock" + i));			
		}
		for (int i = 2; i<11; i++) {
			oppItems.Add(GameObject.Find ("No2_Item" + i).GetComponent<UISprite>());
		}

		set_soundOn = transform.FindChild("Panel_Set/SettingScene2/GameObject/SoundOnBtn").gameObject;
		set_soundOff = transform.FindChild("Panel_Set/SettingScene2/GameObject/SoundOffBtn").gameObject;
		set_vibrateOn = transform.FindChild("Panel_Set/SettingScene2/GameObject/VibrateOnBtn").gameObject;
		set_vibrateOff = transform.FindChild("Panel_Set/SettingScene2/GameObject/VibrateOffBtn").gameObject;
		set_followCameraOn = transform.FindChild("Panel_Set/SettingScene2/GameObject/FollowCameraOnBtn").gameObject;
		set_followCameraOff = transform.FindChild("Panel_Set/SettingScene2/GameObject/FollowCameraOffBtn").gameObject;

		help_index = transform.FindChild ("Panel_Help/Help/GameObject/index").GetComponent<UILabel>();
		help_label1 = transform.FindChild ("Panel_Help/Help/GameObject/Label1").gameObject;
		help_label2 = transform.FindChild ("Panel_Help/Help/GameObject/Label2").gameObject;
		
		loading1 = transform.FindChild ("Panel/Texture").gameObject;
		loading2 = transform.FindChild ("Panel/Bg").gameObject;
		
		
		// Runs after every reference is cached, because it touches the settings, help and camera
		// objects.
		reset ();
		
	}



	/// <summary>
	/// Puts the menu in its start state: current screen is main, settings toggles match GameData,
	/// help is on page 1, and the selection camera is off.
	/// </summary>
	private void reset(){

		resetMain ();

		resetSet ();

		resetHelp ();

		resetLevelChoose ();

		selectCamObj.SetActive (false);


		// Skipped when no SceneFadeIn is present.
		if(SceneFadeIn.instance != null){
			SceneFadeIn.instance.reset(0.04f);
		}
	}

	void Update () {

		// Escape acts as a one-step back. It is ignored mid-transition, and states with no case,
		// such as loading, do nothing.
		if (Input.GetKeyUp(KeyCode.Escape)){

			if (!flag_TweenIsPlaying) {

				switch(_currenScene){

				case currentScene.main:
					showQuitTween();
					_currenScene = currentScene.quit;
					break;
					
				case currentScene.quit:
					hideQuitTween();
					_currenScene = currentScene.main;
					break;

				case currentScene.set:
					// Hiding is done by moving the panel to y=3000; the panel is not deactivated.
					set1.transform.localPosition = new Vector3(0, 3000, 0);
					set2.transform.localPosition = new Vector3(0, 3000, 0);
					showMainSceneTween();
					_currenScene = currentScene.main;
					break;

				case currentScene.help:
					help1.transform.localPosition = new Vector3(0, 3000, 0);
					showMainSceneTween();
					_currenScene = currentScene.main;
					break;

				case currentScene.levelChoose:
					levelChoose1.transform.localPosition = new Vector3(0, 3000, 0);
    				levelChoose2.transform.localPosition = new Vector3(0, 3000, 0);
					showMainSceneTween();
					_currenScene = currentScene.main;
					break;

				case currentScene.selectCountry:


					// The selection camera is only on while a picker screen is shown.
					selectCamObj.SetActive (false);

					showLevelChooseSceneTween();

					SelectCountOffset.transform.localPosition = new Vector3(0, 3000, 0);
					selectCountryBackBtn.transform.localPosition = new Vector3(0, 3000, 0);
					_currenScene = currentScene.levelChoose;
					break;

				// Goes back one picker step: the opponent list is hidden and the country list
				// slides in again.
				case currentScene.selectOpponent:
					SelectOpponentOffset.transform.localPosition = new Vector3(0, 3000, 0);
					selectCountTween();
					_currenScene = currentScene.selectCountry;
					break;

				default:
					break;
			
				}
			}

		}
	}

	#region 界面控制Tween
	
	/// <summary>
	/// Shows the main screen. It snaps both halves to the origin, then slides them in from x=1000
	/// to 0 over 0.5 seconds. The first call adds and configures a TweenPosition on each half;
	/// later calls reset the existing ones and replay them forward. Only main1's tween reports to
	/// this object.
	/// </summary>
	private void showMainSceneTween(){
		
		changeTweenState();
		
		// Brings the panels back from y=3000; the tween then drives only x.
		main1.transform.localPosition = Vector3.zero;
		main2.transform.localPosition = Vector3.zero;
		
		
		if( main1_tween == null){
			main1.AddComponent<TweenPosition>();
			main1_tween = main1.GetComponent<TweenPosition>();
			
			main1_tween.method = UITweener.Method.BounceIn;
			main1_tween.duration = 0.5f;
			main1_tween.eventReceiver = gameObject;
			main1_tween.from = new Vector3(1000, 0, 0);
			main1_tween.to = new Vector3(0, 0, 0);
			
		}else{

			main1_tween.from = new Vector3(1000, 0, 0);
			main1_tween.to = new Vector3(0, 0, 0);
			
			main1_tween.Reset();
			main1_tween.Play(true);
		}
		
		if( main2_tween == null){
			main2.AddComponent<TweenPosition>();
			main2_tween = main2.GetComponent<TweenPosition>();
			
			main2_tween.method = UITweener.Method.BounceIn;
			main2_tween.duration = 0.5f;
			main2_tween.from = new Vector3(1000, 0, 0);
			main2_tween.to = new Vector3(0, 0, 0);
		}else{

			main2_tween.from = new Vector3(1000, 0, 0);
			main2_tween.to = new Vector3(0, 0, 0);
			
			main2_tween.Reset();
			main2_tween.Play(true);
		}
		
	}
	
	private void hideMainScene(){
		
	}
	
	
	
	private void showLevelChooseScene(){
		
		showLevelChooseSceneTween();
		
	}
	
	private void hideLevelChooseScene(){
		
		
	}


	
	/// <summary>
	/// Same pattern as showMainSceneTween, but it scales both settings halves from 0 to 1 over 0.1
	/// seconds.
	/// </summary>
	private void showSetSceneTween(){
		
		
		changeTweenState();
		
		set1.transform.localPosition = Vector3.zero;
		set2.transform.localPosition = Vector3.zero;
		
		
		if( set1_scaleTween == null){
			set1.AddComponent<TweenScale>();
			set1_scaleTween = set1.GetComponent<TweenScale>();
			
			set1_scaleTween.method = UITweener.Method.EaseIn;
			set1_scaleTween.duration = 0.1f;
			set1_scaleTween.eventReceiver = gameObject;
			set1_scaleTween.from = Vector3.zero;
			set1_scaleTween.to = new Vector3(1,1,1);
			
		}else{
			set1_scaleTween.from = Vector3.zero;
			set1_scaleTween.to = new Vector3(1,1,1);
			
			set1_scaleTween.Reset();
			set1_scaleTween.Play(true);
		}
		
		if( set2_scaleTween == null){
			set2.AddComponent<TweenScale>();
			set2_scaleTween = set2.GetComponent<TweenScale>();
			
			
			set2_scaleTween.method = UITweener.Method.EaseIn;
			set2_scaleTween.duration = 0.1f;
			set2_scaleTween.from = Vector3.zero;
			set2_scaleTween.to = new Vector3(1,1,1);
		}else{
			set2_scaleTween.from = Vector3.zero;
			set2_scaleTween.to = new Vector3(1,1,1);
			
			set2_scaleTween.Reset();
			set2_scaleTween.Play(true);
		}
	}
	
	private void hideSetScene(){
		
	}
	
	

	/// <summary>
	/// Scales the single help panel from 0 to 1 over 0.1 seconds, created on first use and replayed
	/// afterwards.
	/// </summary>
	private void showHelpSceneTween(){
		
		changeTweenState();
		
		help1.transform.localPosition = Vector3.zero;
		
		
		if( help1_scaleTween == null){
			help1.AddComponent<TweenScale>();
			help1_scaleTween = help1.GetComponent<TweenScale>();
			
			help1_scaleTween.method = UITweener.Method.EaseIn;
			help1_scaleTween.duration = 0.1f;
			help1_scaleTween.eventReceiver = gameObject;
			help1_scaleTween.from = new Vector3(0,0,0);
			help1_scaleTween.to = new Vector3(1,1,1);
			
		}else{
			help1_scaleTween.from = new Vector3(0,0,0);
			help1_scaleTween.to = new Vector3(1,1,1);
			
			help1_scaleTween.Reset();
			help1_scaleTween.Play(true);
		}
	}
	
	private void hideHelpScene(){
		
	}
	
	#endregion

	#region 主界面
	
	private void resetMain(){
		
		
		_currenScene = currentScene.main;
		
	}
	
	/// <summary>
	/// Hides the main screen and shows the difficulty choice. There is no resetLevelChoose call
	/// here, and that method has an empty body.
	/// </summary>
	public void main_playBtnClick(){
		if(!flag_TweenIsPlaying){
			main1.transform.localPosition = new Vector3(0, 3000, 0);
			main2.transform.localPosition = new Vector3(0, 3000, 0);
			showLevelChooseScene();
			_currenScene = currentScene.levelChoose;
		}
		
	}
	
	public void main_moreBtnClick(){
		GameData.internalMoreGames();
		
	}
	
	
	/// <summary>
	/// resetSet runs first so the toggles match the saved GameData values before the panel appears.
	/// </summary>
	public void main_setBtnClick(){
		if(!flag_TweenIsPlaying){
			resetSet();
			main1.transform.localPosition = new Vector3(0, 3000, 0);
			main2.transform.localPosition = new Vector3(0, 3000, 0);
			showSetSceneTween();
			_currenScene = currentScene.set;
		}
		
	}
	
	public void main_helpBtnClick(){
		if(!flag_TweenIsPlaying){
			resetHelp();
			main1.transform.localPosition = new Vector3(0, 3000, 0);
			main2.transform.localPosition = new Vector3(0, 3000, 0);
			showHelpSceneTween();
			_currenScene = currentScene.help;
		}
		
		
	}
	
	#endregion

	#region 设置界面
	/// <summary>
	/// Shows exactly one button of each On/Off pair. The visible button reflects the current
	/// GameData value.
	/// </summary>
	private void resetSet(){
		
		if(GameData.soundOn){
			set_soundOff.SetActive(false);
			set_soundOn.SetActive(true);
		}else{
			set_soundOn.SetActive(false);
			set_soundOff.SetActive(true);
		}
		
		if(GameData.vibrateOn){
			set_vibrateOff.SetActive(false);
			set_vibrateOn.SetActive(true);
		}else{
			set_vibrateOn.SetActive(false);
			set_vibrateOff.SetActive(true);
		}
		
		if(GameData.followCameraOn){
			
			set_followCameraOff.SetActive(false);
			set_followCameraOn.SetActive(true);
		}else{
			set_followCameraOn.SetActive(false);
			set_followCameraOff.SetActive(true);
		}
	}
	
	public void set_backBtnClick(){
		if(!flag_TweenIsPlaying){
			set1.transform.localPosition = new Vector3(0, 3000, 0);
			set2.transform.localPosition = new Vector3(0, 3000, 0);
			showMainSceneTween();
			_currenScene = currentScene.main;
		}
	}
	
	/// <summary>
	/// The On button is the one visible while sound is on. Clicking it switches to the Off button
	/// and saves false. The Off handler below mirrors this. The vibrate and follow-camera pairs
	/// work the same way.
	/// </summary>
	public void set_soundOnBtnClick(){
		if(!flag_TweenIsPlaying){
			set_soundOn.SetActive(false);
			set_soundOff.SetActive(true);
			GameData.saveSound(false);
		}
	}
	
	public void set_soundOffBtnClick(){
		if(!flag_TweenIsPlaying){
			set_soundOff.SetActive(false);
			set_soundOn.SetActive(true);
			GameData.saveSound(true);
		}
	}
	
	public void set_vibrateOnBtnClick(){
		if(!flag_TweenIsPlaying){
			set_vibrateOn.SetActive(false);
			set_vibrateOff.SetActive(true);
			GameData.saveVibrate(false);
		}
	}
	
	public void set_vibrateOffBtnClick(){
		if(!flag_TweenIsPlaying){
			set_vibrateOff.SetActive(false);
			set_vibrateOn.SetActive(true);
			GameData.saveVibrate(true);
		}
	}
	
	public void set_followCameraOnBtnClick(){
		if(!flag_TweenIsPlaying){
			set_followCameraOn.SetActive(false);
			set_followCameraOff.SetActive(true);
			GameData.saveFollowCamera(false);
		}
		
	}
	
	public void set_followCameraOffBtnClick(){
		if(!flag_TweenIsPlaying){
			set_followCameraOff.SetActive(false);
			set_followCameraOn.SetActive(true);
			GameData.saveFollowCamera(true);
		}
		
	}
	#endregion 


	#region 帮助界面
	/// <summary>
	/// Called on every entry into help, so each visit starts on page 1 of 2.
	/// </summary>
	private void resetHelp(){
		help_flagClickCount = 0;
		help_label1.SetActive(true);
		help_label2.SetActive(false);
		help_index.text = "1/2";
		
	}
	
	/// <summary>
	/// The first click shows page 2. The second click returns to main. The counter stays at 1 until
	/// resetHelp runs again.
	/// </summary>
	public void help_ClickBtnClick(){
		if(!flag_TweenIsPlaying){
			if(help_flagClickCount == 0){
				help_label1.SetActive(false);
				help_label2.SetActive(true);
				help_flagClickCount++;
				help_index.text = "2/2";
			}else if(help_flagClickCount == 1){
				help1.transform.localPosition = new Vector3(0, 3000, 0);
				showMainSceneTween();
				_currenScene = currentScene.main;
			}
		}
	}
	#endregion 



	#region 选择国家界面
	private void resetLevelChoose(){
		
		
		
	}
	
	/// <summary>
	/// All three difficulty handlers do the same steps with level 0, 1 or 2. They turn the picker
	/// camera on, show the back button, save the level, refresh the locks for that level, hide the
	/// difficulty panels and slide in the country list.
	/// </summary>
	public void levelChoose_NoviceBtnClick(){
		if(!flag_TweenIsPlaying){
			selectCamObj.SetActive (true);

			selectCountryBackBtn.transform.localPosition = Vector3.zero;
			GameData.saveGameLevel(0);
			// Must follow saveGameLevel, because resetSelectCountry reads GameData.gameLevel.
			resetSelectCountry();
			levelChoose1.transform.localPosition = new Vector3(0, 3000, 0);
			levelChoose2.transform.localPosition = new Vector3(0, 3000, 0);
			selectCountTween();
			_currenScene = currentScene.selectCountry;
		}
		
	}
	
	public void levelChange_IntermediateBtnClick(){
		if(!flag_TweenIsPlaying){
			selectCamObj.SetActive (true);

			selectCountryBackBtn.transform.localPosition = Vector3.zero;
			GameData.saveGameLevel(1);
			resetSelectCountry();
			levelChoose1.transform.localPosition = new Vector3(0, 3000, 0);
			levelChoose2.transform.localPosition = new Vector3(0, 3000, 0);
			selectCountTween();
			_currenScene = currentScene.selectCountry;
		}
	}
	
	public void levelChange_HardBtnClick(){
		if(!flag_TweenIsPlaying){
			selectCamObj.SetActive (true);

			selectCountryBackBtn.transform.localPosition = Vector3.zero;
			GameData.saveGameLevel(2);
			resetSelectCountry();
			levelChoose1.transform.localPosition = new Vector3(0, 3000, 0);
			levelChoose2.transform.localPosition = new Vector3(0, 3000, 0);
			selectCountTween();
			_currenScene = currentScene.selectCountry;
		}
	}
	
	public void levelChange_backBtnClick(){
		if(!flag_TweenIsPlaying){
			levelChoose1.transform.localPosition = new Vector3(0, 3000, 0);
			levelChoose2.transform.localPosition = new Vector3(0, 3000, 0);
			showMainSceneTween();
			_currenScene = currentScene.main;
		}
	}
	
	
	
	
	/// <summary>
	/// Marks the opponents for the saved level. Entry i of that level's lock array drives locks[i]
	/// and oppItems[i]. A locked entry shows the lock and greys the item to 0.52 RGB; an unlocked
	/// one hides the lock and draws the item white. Example: locksNovice[0] true shows No2_Lock2
	/// and greys No2_Item2.
	/// </summary>
	private void resetSelectCountry(){
		switch(GameData.gameLevel){
		case 0:
			for (int i = 0; i < GameData.locksNovice.Length; i++) {
				if(GameData.locksNovice[i]){
					locks[i].SetActive (true);
					oppItems[i].color = new Color(0.52156866f, 0.52156866f, 0.52156866f, 1);
				}else{
					locks[i].SetActive (false);
					oppItems[i].color = new Color(1f, 1f, 1f, 1);
				}
			}
			break;
		case 1:
			for (int i = 0; i < GameData.locksIntermediate.Length; i++) {
				if(GameData.locksIntermediate[i]){
					locks[i].SetActive (true);
					oppItems[i].color = new Color(0.52156866f, 0.52156866f, 0.52156866f, 1);
				}else{
					locks[i].SetActive (false);
					oppItems[i].color = new Color(1f, 1f, 1f, 1);
				}
			}
			break;
		case 2:
			for (int i = 0; i < GameData.locksHard.Length; i++) {
				if(GameData.locksHard[i]){
					locks[i].SetActive (true);
					oppItems[i].color = new Color(0.52156866f, 0.52156866f, 0.52156866f, 1);
				}else{
					locks[i].SetActive (false);
					oppItems[i].color = new Color(1f, 1f, 1f, 1);
				}
			}
			break;
		// Any other level leaves the lock display as it was.
		default:
			break;
		}
		
		
	}
	
	/// <summary>
	/// Saves the chosen country, hides the country list and slides in the opponent list.
	/// </summary>
	public void ownCountryChoose_ItemBtnClick(int ownCountry){
		if(!flag_TweenIsPlaying){

			GameData.saveownCountry(ownCountry);
			
			SelectCountOffset.transform.localPosition = new Vector3(0, 3000, 0);
			selectOpponentOffsetTween();
			_currenScene = currentScene.selectOpponent;

		}
	}
	
	/// <summary>
	/// Ends the menu flow. It hides the back button and picker camera, saves the opponent, sets the
	/// loading state, shows the loading art and starts loadScene by name.
	/// </summary>
	public void oppCountryChoose_ItemBtnClick(int oppCountry){

		if(!flag_TweenIsPlaying){

			selectCountryBackBtn.transform.localPosition = new Vector3(0, 3000, 0);
		
			selectCamObj.SetActive(false);
			
			GameData.saveoppCountry(oppCountry);
			// Escape and the back button leave the pickers alone while the match loads.
			_currenScene = currentScene.loading;
			
			showLoading();
			
			StartCoroutine("loadScene");
		}
	}
	
	/// <summary>
	/// Mirrors Escape for the two picker screens. In any other state the click does nothing.
	/// </summary>
	public void select_backBtnClick(){
		if(!flag_TweenIsPlaying){
			if(_currenScene == currentScene.selectOpponent){
				SelectOpponentOffset.transform.localPosition = new Vector3(0, 3000, 0);
				selectCountTween();
				_currenScene = currentScene.selectCountry;
			}else if(_currenScene == currentScene.selectCountry){

				selectCamObj.SetActive(false);

				SelectCountOffset.transform.localPosition = new Vector3(0, 3000, 0);
				selectCountryBackBtn.transform.localPosition = new Vector3(0, 3000, 0);
				_currenScene = currentScene.levelChoose;
				showLevelChooseSceneTween();
			}
		}
	}
	
	
	
	#endregion
	#region 退出界面
	/// <summary>
	/// Exits only when no transition is running.
	/// </summary>
	public void quit_ConfirmBtnClick(){
		
		if(!flag_TweenIsPlaying){
			Application.Quit();
		}
	}
	
	/// <summary>
	/// Same effect as Escape on the quit screen.
	/// </summary>
	public void quit_CancelBtnClick(){
		
		if(!flag_TweenIsPlaying){
			hideQuitTween();
			_currenScene = currentScene.main;
		}
	}
	
	public void quit_MoreBtnClick(){

		GameData.internalMoreGames();
	}
	
	#endregion
	
	#region Tween
	
	/// <summary>
	/// Slides both difficulty halves in from x=1000 over 0.5 seconds, created on first use and
	/// replayed afterwards.
	/// </summary>
	private void showLevelChooseSceneTween(){
		
		changeTweenState();
		
		levelChoose1.transform.localPosition = Vector3.zero;
		levelChoose2.transform.localPosition = Vector3.zero;
		
		if( levelChoose1_tween == null){
			levelChoose1.AddComponent<TweenPosition>();
			levelChoose1_tween = levelChoose1.GetComponent<TweenPosition>();
			
			levelChoose1_tween.method = UITweener.Method.BounceIn;
			levelChoose1_tween.duration = 0.5f;
			levelChoose1_tween.eventReceiver = gameObject;
			levelChoose1_tween.from = new Vector3(1000, 0, 0);
			levelChoose1_tween.to = new Vector3(0, 0, 0);
		}else{

			levelChoose1_tween.from = new Vector3(1000, 0, 0);
			levelChoose1_tween.to = new Vector3(0, 0, 0);
			
			levelChoose1_tween.Reset();
			levelChoose1_tween.Play(true);
		}
		
		if( levelChoose2_tween == null){
			levelChoose2.AddComponent<TweenPosition>();
			levelChoose2_tween = levelChoose2.GetComponent<TweenPosition>();
			
			levelChoose2_tween.method = UITweener.Method.BounceIn;
			levelChoose2_tween.duration = 0.5f;
			levelChoose2_tween.from = new Vector3(1000, 0, 0);
			levelChoose2_tween.to = new Vector3(0, 0, 0);
		}else{

			levelChoose2_tween.from = new Vector3(1000, 0, 0);
			levelChoose2_tween.to = new Vector3(0, 0, 0);
			
			levelChoose2_tween.Reset();
			levelChoose2_tween.Play(true);
		}
		
	}
	

	

	
	/// <summary>
	/// Does not zero the panel first. The tween's from and to both have y=0, so playing it is
	/// enough to bring the panel back from y=3000.
	/// </summary>
	private void selectCountTween(){
		
		changeTweenState();
		
		
		if(SelectCountOffset_tween == null){
			SelectCountOffset.AddComponent<TweenPosition>();
			SelectCountOffset_tween = SelectCountOffset.GetComponent<TweenPosition>();
			
			SelectCountOffset_tween.method = UITweener.Method.BounceIn;
			SelectCountOffset_tween.duration = 0.5f;
			SelectCountOffset_tween.eventReceiver = gameObject;
			SelectCountOffset_tween.from = new Vector3(1000, 0, 0);
			SelectCountOffset_tween.to = new Vector3(0, 0, 0);
			
		}else{
			SelectCountOffset_tween.from = new Vector3(1000, 0, 0);
			SelectCountOffset_tween.to = new Vector3(0, 0, 0);
			
			SelectCountOffset_tween.Reset();
			SelectCountOffset_tween.Play(true);
		}

		// Calls changeTweenState a second time. Both queued TweenPlayOver calls land about 0.53
		// seconds out, so the lock still lifts then.
		selectCountryBackBtnTween();
		
	}
	
	
	/// <summary>
	/// Same as selectCountTween, but for the opponent list. It also replays the back button slide.
	/// </summary>
	private void selectOpponentOffsetTween(){
		

		changeTweenState();
		
		
		if(SelectOpponentOffset_tween == null){
			SelectOpponentOffset.AddComponent<TweenPosition>();
			SelectOpponentOffset_tween = SelectOpponentOffset.GetComponent<TweenPosition>();
			
			SelectOpponentOffset_tween.method = UITweener.Method.BounceIn;
			SelectOpponentOffset_tween.duration = 0.5f;
			SelectOpponentOffset_tween.eventReceiver = gameObject;
			SelectOpponentOffset_tween.from = new Vector3(1000, 0, 0);
			SelectOpponentOffset_tween.to = new Vector3(0, 0, 0);
			
		}else{
			SelectOpponentOffset_tween.from = new Vector3(1000, 0, 0);
			SelectOpponentOffset_tween.to = new Vector3(0, 0, 0);
			
			SelectOpponentOffset_tween.Reset();
			SelectOpponentOffset_tween.Play(true);
		}
		selectCountryBackBtnTween();
		
	}
	
	/// <summary>
	/// Slides the picker back button in from x=1000. Both picker screens share this button.
	/// </summary>
	private void selectCountryBackBtnTween(){
	
		changeTweenState();
		
		if(selectCountryBackBtn_tween == null){
			selectCountryBackBtn.AddComponent<TweenPosition>();
			selectCountryBackBtn_tween = selectCountryBackBtn.GetComponent<TweenPosition>();
			
			selectCountryBackBtn_tween.method = UITweener.Method.BounceIn;
			selectCountryBackBtn_tween.duration = 0.5f;
			selectCountryBackBtn_tween.eventReceiver = gameObject;
			selectCountryBackBtn_tween.from = new Vector3(1000, 0, 0);
			selectCountryBackBtn_tween.to = new Vector3(0, 0, 0);
			
		}else{
			selectCountryBackBtn_tween.from = new Vector3(1000, 0, 0);
			selectCountryBackBtn_tween.to = new Vector3(0, 0, 0);
			
			selectCountryBackBtn_tween.Reset();
			selectCountryBackBtn_tween.Play(true);
		}		
		
	}

	/// <summary>
	/// Shows the dark overlay and drops the dialog from y=1000 to 0 over 0.5 seconds.
	/// </summary>
	private void showQuitTween(){
		changeTweenState();
		
		showblack ();
		
		if( quit1_tween == null){
			quit1.AddComponent<TweenPosition>();
			quit1_tween = quit1.GetComponent<TweenPosition>();
			
			quit1_tween.method = UITweener.Method.BounceIn;
			quit1_tween.duration = 0.5f;
			quit1_tween.eventReceiver = gameObject;
			quit1_tween.from = new Vector3(0, 1000, 0);
			quit1_tween.to = new Vector3(0, 0, 0);
			
		}else{

			quit1_tween.from = new Vector3(0, 1000, 0);
			quit1_tween.to = new Vector3(0, 0, 0);
			
			quit1_tween.Reset();
			quit1_tween.Play(true);
		}
		
	}
	
	/// <summary>
	/// Does nothing without a quit tween. That tween exists once showQuitTween has run, which is
	/// the only way into the quit state. Otherwise it hides the overlay and sends the dialog from 0
	/// to y=3000.
	/// </summary>
	private void hideQuitTween(){
		changeTweenState();
		
		if(quit1_tween != null){
			
			hideblack ();
			
			quit1_tween.from = Vector3.zero;
			quit1_tween.to =  new Vector3(0, 3000, 0);
			quit1_tween.eventReceiver = gameObject;
			quit1_tween.Reset();
			quit1_tween.Play(true);
		}
		
	}
	private void showblack(){
		
		black.SetActive (true);
	}
	
	
	private void hideblack(){
		
		black.SetActive (false);
	}
	
	/// <summary>
	/// Locks input for 0.53 seconds, just past the longest 0.5-second tween. It also restarts the
	/// scene fade whenever a SceneFadeIn exists.
	/// </summary>
	private void changeTweenState(){
		

		if(SceneFadeIn.instance != null){
			SceneFadeIn.instance.reset(0.04f);
		}

		flag_TweenIsPlaying = true;
		Invoke("TweenPlayOver", 0.53f);
	}
	
	private void TweenPlayOver(){
		flag_TweenIsPlaying = false;
	}
	
	#endregion



	

	/// <summary>
	/// Loads the game scene in the language chosen by GameData. The shown percentage climbs 2 per
	/// frame toward the real one. Example: progress 0.45 gives flag_jindu 45, and the display steps
	/// 2, 4 … 46 over 23 frames.
	/// </summary>
	IEnumerator loadScene(){
		
		
		if(GameData.showEnglishVersion){

			async = SceneManager.LoadSceneAsync("Scene_Game_English");
		}else{
			async = SceneManager.LoadSceneAsync("Scene_Game_Chinese");
		}


		// With activation held, Unity's load progress stops at 0.9. That is why the loop below
		// ends there rather than at 1.
		async.allowSceneActivation = false;
		
		while (async.progress < 0.9f) {
			flag_jindu = (int)(async.progress*100);
			while(flag_displayjindu < flag_jindu){
				flag_displayjindu += 2;
				Debug.Log(flag_displayjindu);
				yield return new WaitForEndOfFrame();
			}
			yield return null;
		}
		
		// Finishes the displayed count to 100 before the scene is allowed to switch.
		flag_jindu = 100;
		while(flag_displayjindu < flag_jindu){
			flag_displayjindu += 2;
			yield return new WaitForEndOfFrame();
		}
		
		// Lets the loaded scene activate. Yielding the operation waits until the switch completes.
		async.allowSceneActivation = true;
		
		
		yield return async;
	}
	
	/// <summary>
	/// Moves the loading texture and background to the origin. They are placed at z -11 and -10.
	/// </summary>
	private void showLoading(){
		
		loading1.transform.localPosition = new Vector3(0, 0, -11);
		loading2.transform.localPosition = new Vector3(0, 0, -10);
	}
	
}
