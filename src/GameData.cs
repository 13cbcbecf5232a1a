/*
 * Keeps the game's settings in static fields and persists them with PlayerPrefs. Each stored
 * setting has a key, a default, a read method that refreshes the field from storage, and a method
 * that sets the field and writes the value back. init loads every setting in one pass after
 * caching the platform. The internal methods forward ad, vibration and analytics requests to the
 * Android activity that Advertisement_Script stores, guarded by the cached platform flags.
 */
using UnityEngine;

public class GameData {
	//语言
	public static bool showEnglishVersion = false;

	//声音
	public static bool soundOn = false;
	public static string key_sound = "PingPong_sound";
	public static int Default_soundValue = 0;

	//震动
	public static bool vibrateOn = false;
	public static string key_vibrate = "PingPong_vibrate";
	public static int Default_vibrateValue = 0;

	//摄像机跟随
	public static bool followCameraOn = false;
	public static string key_followCamera = "PingPong_followCamera";
	public static int Default_followCameraValue = 0;
	
	//玩家游戏的国家
	public static int ownCountry;
	public static string key_ownCountry = "PingPong_ownCountry";
	/// <summary>
	/// Country ids are stored as plain ints; when nothing is saved, both players start with 1.
	/// </summary>
	public static int Default_ownCountryValue = 1;

	//对手游戏的国家
	public static int oppCountry;
	public static string key_oppCountry = "PingPong_oppCountry";
	public static int Default_oppCountryValue = 1;

	//用户解锁状态
	//解锁关卡- 简单
	public static string key_lockNovice = "PingPong_lockNovice";
	public static int Default_lockValueNovice = 0;
	/// <summary>
	/// Slot i holds level i+1 of this tier, and true means locked; the other two tiers use the same
	/// layout.
	/// </summary>
	public static bool[] locksNovice = new bool[9];

	//解锁关卡- 中级
	public static string key_lockIntermediate = "PingPong_lockIntermediate";
	public static int Default_lockValueIntermediate = 0;
	public static bool[] locksIntermediate = new bool[9];

	//解锁关卡- 高级
	public static string key_lockHard = "PingPong_lockHard";
	public static int Default_lockValueHard = 0;
	public static bool[] locksHard = new bool[9];

	//游戏级别
	public static int gameLevel = 0;
	public static string key_gameLevel = "PingPong_gameLevel";
	public static int Default_gameLevelValue = 0;

	/// <summary>
	/// The platform flags are set first because every internal method below checks them; the
	/// remaining reads only copy PlayerPrefs into the static fields, so their order does not
	/// matter.
	/// </summary>
	public static void init(){

		//检测是不是安卓版
		isAndroidPlatform ();

		//检测是不是ios版
		isIOSPlatform ();

		//语言
		readLanguage ();

		//声音
		readSound ();
		
		//震动
		readVibrate ();
		
		//摄像机跟随
		readFollowCamera ();
		
		//我的游戏国家
		readownCountry ();
		
		//对手游戏国家
		readoppCountry ();

		//游戏级别
		readGameLevel ();

		//简单
		readLockNovice ();
		//中级
		readLockIntermediate ();
		//高级
		readLockHard ();

		//广告计数
		readadsCount ();

		//暂停次数
		readpauseCount ();
		
	}

	//语言
	public static bool readLanguage(){
		string language = Application.systemLanguage.ToString();
		// Any system language other than simplified or traditional Chinese, including Unknown,
		// selects English.
		if (language.CompareTo("ChineseSimplified")==0||language.CompareTo("ChineseTraditional")==0)
		{
			showEnglishVersion = false;
		}
		else
		{
			showEnglishVersion = true;
		}
		
		return showEnglishVersion;
	}

	//声音
	public static bool readSound(){
		// Stored inverted: 0 means on and 1 off, so a fresh install with the default 0 starts with
		// sound on.
		soundOn = PlayerPrefs.GetInt (key_sound, Default_soundValue) == 0;

		return soundOn;
	}
	
	public static bool saveSound(bool newValue){
		soundOn = newValue;

		// Writes the same inverted encoding that readSound expects.
		PlayerPrefs.SetInt (key_sound, newValue ? 0 : 1);

		return soundOn;
	}

	//震动
	public static bool readVibrate(){
		// Unlike sound, 1 means on here, so vibration starts off by default.
		vibrateOn = PlayerPrefs.GetInt (key_vibrate, Default_vibrateValue) == 1;

		return vibrateOn;
	}
	
	public static bool saveVibrate(bool newValue){
		vibrateOn = newValue;

		PlayerPrefs.SetInt (key_vibrate, newValue ? 1 : 0);

		return vibrateOn;
	}

	//摄像机跟随
	public static bool readFollowCamera(){
		// Same encoding as vibration, so the follow camera starts off.
		followCameraOn = PlayerPrefs.GetInt (key_followCamera, Default_followCameraValue) == 1;
		
		return followCameraOn;
	}
	
	public static bool saveFollowCamera(bool newValue){
		followCameraOn = newValue;
		
		PlayerPrefs.SetInt (key_followCamera, newValue ? 1 : 0);
		
		return followCameraOn;
	}

	//我的国家
	public static int readownCountry(){
		ownCountry = PlayerPrefs.GetInt (key_ownCountry, Default_ownCountryValue);
		
		return ownCountry;
	}
	
	public static int saveownCountry(int newValue){
		ownCountry = newValue;
		
		PlayerPrefs.SetInt (key_ownCountry, newValue);
		
		return ownCountry;
	}

	//对手国家
	public static int readoppCountry(){
		oppCountry = PlayerPrefs.GetInt (key_oppCountry, Default_oppCountryValue);
		
		return oppCountry;
	}
	
	public static int saveoppCountry(int newValue){
		oppCountry = newValue;
		
		PlayerPrefs.SetInt (key_oppCountry, newValue);
		
		return oppCountry;
	}

	//简单级别
	public static bool[] readLockNovice(){
		for (int i = 0; i < 9; i++) {
			// Each level has its own key, the tier key with the slot appended, such as
			// key_lockNovice + 0 for the first level. A stored 0, which is also the default, means
			// locked, so every level starts locked until it is unlocked.
			locksNovice[i] = PlayerPrefs.GetInt (key_lockNovice + i, Default_lockValueNovice) == 0;
		}
		
		return locksNovice;
	}
	
	public static bool[] unlockLockNovice(int index){
		// Reloads the whole tier first, so the returned array reflects every saved slot and not
		// just this one.
		readLockNovice ();

		// index is 1-based: unlocking level 3 clears slot 2 and writes 1 under key_lockNovice + 2.
		// An index outside 1 to 9 throws IndexOutOfRangeException before anything is saved.
		locksNovice[index-1] = false;
		
		PlayerPrefs.SetInt (key_lockNovice + (index-1), 1);
		
		return locksNovice;
	}

	//中等级别
	public static bool[] readLockIntermediate(){
		for (int i = 0; i < 9; i++) {
			locksIntermediate[i] = PlayerPrefs.GetInt (key_lockIntermediate + i, Default_lockValueIntermediate) == 0;
		}
		
		return locksIntermediate;
	}

	public static bool[] unlockLockIntermediate(int index){
		readLockIntermediate ();
		
		// Same 1-based index and range as unlockLockNovice.
		locksIntermediate[index-1] = false;
		
		PlayerPrefs.SetInt (key_lockIntermediate + (index-1), 1);
		
		return locksIntermediate;
	}

	//高级别
	public static bool[] readLockHard(){
		for (int i = 0; i < 9; i++) {
			locksHard[i] = PlayerPrefs.GetInt (key_lockHard + i, Default_lockValueHard) == 0;
		}
		
		return locksHard;
	}
	
	public static bool[] unlockLockHard(int index){
		readLockHard ();
		
		// Same 1-based index and range as unlockLockNovice.
		locksHard[index-1] = false;
		
		PlayerPrefs.SetInt (key_lockHard + (index-1), 1);
		
		return locksHard;
	}

	/// <summary>
	/// gameLevel is read and written as a plain int with no range check; it also feeds the event
	/// number in internalflurrylogeventLevelNum.
	/// </summary>
	public static int readGameLevel(){
		gameLevel = PlayerPrefs.GetInt (key_gameLevel, Default_gameLevelValue);

		return gameLevel;
	}

	public static int saveGameLevel(int newValue){
		gameLevel = newValue;

		PlayerPrefs.SetInt (key_gameLevel, newValue);
		
		return gameLevel;
	}

	//ADS 广告计数
	public const string Ads_Name  = "PingPong_adsCount";
	public const int Ads_Default_Value = 0;
	public static int adsCount;
	public static int readadsCount(){
		// The assignment expression both refreshes the field and returns the stored count.
		return adsCount = PlayerPrefs.GetInt (Ads_Name, Ads_Default_Value);
	}
	
	public static int saveadsCount( int newCount){
		adsCount = newCount;
		
		PlayerPrefs.SetInt (Ads_Name, adsCount);
		
		return adsCount;
	}

	//暂停次数
	public const string pause_Name  = "PingPong_pauseCount";
	public const int pause_Default_Value = 0;
	public static int pauseCount;
	public static int readpauseCount(){
		return pauseCount = PlayerPrefs.GetInt (pause_Name, pause_Default_Value);
	}
	
	public static int savepauseCount( int newCount){
		pauseCount = newCount;
		
		PlayerPrefs.SetInt (pause_Name, pauseCount);
		
		return pauseCount;
	}

	//调用android方法需要
	public static bool androidPlatform;
	public static bool iosPlatform;
	public static bool isAndroidPlatform(){
		// Cached once by init, so the internal methods can branch on a field instead of querying
		// the platform on every call.
		if (Application.platform == RuntimePlatform.Android) {
			androidPlatform = true;
		} else {
			androidPlatform = false;
		}
		
		return androidPlatform;
	}

	public static bool isIOSPlatform(){
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			iosPlatform = true;
		} else {
			iosPlatform = false;
		}
		
		return iosPlatform;
	}

	//------------INTERNAL 方法
	public static void internalMoreGames(){
		//android平台下
		if (androidPlatform) {
			
			// Relies on Advertisement_Script.Awake having stored the activity. The string names a
			// method that the Java activity must define, and Call invokes it through JNI with no
			// return value.
			Advertisement_Script.currentActivity.Call("internalMoreGames");
			
		}
		
		//ios 下
		if (iosPlatform) {
			Debug.Log(string.Empty);
			
		}
	}
	
	public static void internalShowAdmob(){
		//android平台下
		if (androidPlatform) {
			Advertisement_Script.currentActivity.Call("internalShowAdmob");
		}
		
		//ios 下
		if (iosPlatform) {
			Debug.Log(string.Empty);
		}
	}
	
	public static void internalHideAdmob(){
		//android平台下
		if (androidPlatform) {
			Advertisement_Script.currentActivity.Call("internalHideAdmob");
		}
		
		//ios 下
		if (iosPlatform) {
			Debug.Log(string.Empty);
		}
	}

	

	public static void interShowAdmobIntertitial(){
		//android平台下
		if (androidPlatform) {
			Advertisement_Script.currentActivity.Call("interShowAdmobIntertitial");
		}
		
		//ios 下
		if (iosPlatform) {
			Debug.Log(string.Empty);
		}
	}

	public static void internalShowAdmobRect(){
		//android平台下
		if (androidPlatform) {
			Advertisement_Script.currentActivity.Call("internalShowAdmobRect");
		}
		
		//ios 下
		if (iosPlatform) {
			Debug.Log(string.Empty);
		}
	}
	
	public static void internalHideAdmobRect(){
		//android平台下
		if (androidPlatform) {
			Advertisement_Script.currentActivity.Call("internalHideAdmobRect");
		}
		
		//ios 下
		if (iosPlatform) {
			Debug.Log(string.Empty);
		}
	}
	
	public static void internalShowApp(){
		//android平台下
		if (androidPlatform) {
			Advertisement_Script.currentActivity.Call("internalShowApp");
		}
		
		//ios 下
		if (iosPlatform) {
			Debug.Log(string.Empty);
		}
	}

	public static void internalShowVedioAds(){
		//android平台下
		if (androidPlatform) {
			Advertisement_Script.currentActivity.Call("internalShowVedioAds");
		}
		
		//ios 下
		if (iosPlatform) {
			Debug.Log(string.Empty);
		}
	}

	public static void interVibrate(){
		//android平台下
		if (androidPlatform && vibrateOn) {
			Advertisement_Script.currentActivity.Call("internalVibration");
		}
		
		//ios 下
		if (iosPlatform) {
			Debug.Log(string.Empty);
		}
	}

	//flurry log
	public static void internalflurrylogeventLevelNum(int level){
		//android平台下
		if (androidPlatform) {
			// gameLevel+1 is added as integers before the concatenation, and then the level's
			// digits are appended: with gameLevel 0 and level 5 the text is "15", which is parsed
			// back to 15.
			Advertisement_Script.currentActivity.Call("internalflurrylogeventLevelNum", int.Parse (gameLevel+1 + string.Empty + level));
		}
		
		//ios 下
		if (iosPlatform) {
			Debug.Log(string.Empty);
			
		}
	}
}
