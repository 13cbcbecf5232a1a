/*
 * Drives the in-match overlay: country flags, scores, two force bars, spin icons, timed warning
 * banners, and the win, lose and pause panels. Awake finds all of these by fixed child paths, and
 * other scripts reach them through the static instance. On each physics step while the state is
 * inGame, a force bar grows while its increase flag is set, and a canSpin flag is kept for each
 * bar. Panels slide in and out by retargeting a TweenPosition, and a black backdrop moves with
 * them. Pausing stops time and switches off the gameplay controllers, and each result panel adds
 * to an ad counter that decides when an interstitial is shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIController : MonoBehaviour
{

    /// <summary>
    /// Set in Awake, so the most recently woken controller is the one other scripts reach.
    /// </summary>
    public static UIController instance;

    /// <summary>
    /// True from the start of a panel tween until TweenPlayOver runs 0.53 s of scaled time later.
    /// </summary>
    public bool flag_TweenIsPlaying;

    private UISprite player_pic;
    private UISprite enemy_pic;
    public Texture2D[] texs;

    private UILabel enemyScore;
    private UILabel playerScore;

    /// <summary>
    /// Force bars: the sprite's x scale is the fill, ranging from 0 up to a cap of 124, with the
    /// height held at 16.5.
    /// </summary>
    private UISprite enemyForce;
    private Transform _enemyForceTransform;
    private UISprite playerForce;
    private Transform _playerForceTransform;
    /// <summary>
    /// While true and the state is inGame, FixedUpdate widens the matching bar; resetForceScale
    /// clears both flags.
    /// </summary>
    public bool increaseEnemyForce;
    public bool increasePlayerForce;
    /// <summary>
    /// Recomputed on each in-game physics step: true when the matching bar is at least 41 wide,
    /// which is the amount one minus call removes.
    /// </summary>
    public bool canSpin_EnemyForce;
    public bool canSpin_PlayerForce;

    /// <summary>
    /// Result and pause panels, each slid by its own TweenPosition between off-screen y values and
    /// the centre.
    /// </summary>
    private GameObject winOffset;
    private TweenPosition winOffset_tween;
    private GameObject winOffset_Complete;
    private TweenPosition winOffset_Complete_tween;
    private GameObject loseOffset;
    private TweenPosition loseOffset_tween;
    private GameObject pauseOffset;
    private TweenPosition pauseOffset_tween;

    /// <summary>
    /// Spin icons are shown by setting a fixed position and hidden by adding 3000 to their y.
    /// </summary>
    private GameObject enemySpin;
    private Transform _enemySpinTransform;
    private GameObject playerSpin;
    private Transform _playerSpinTransform;

    /// <summary>
    /// Warning banners are shown by setting full alpha and faded by a TweenAlpha that is created on
    /// the first hide.
    /// </summary>
    private GameObject changeService;
    private UISprite changeService_Sprite;
    private Transform _changeServiceTransform;
    private TweenAlpha changeService_tween;

    private GameObject gameStart;
    private UISprite gameStart_Sprite;
    private Transform _gameStartTransform;
    private TweenAlpha gameStart_tween;

    private GameObject gamePoint;
    private UISprite gamePoint_Sprite;
    private Transform _gamePointTransform;
    private TweenAlpha gamePoint_tween;

    private GameObject unlockNext;
    private Transform _unlockNextTransform;

    private GameObject allUnlock;
    private Transform _allUnlockTransform;

    /// <summary>
    /// Dimming backdrop: it sits at the centre at z -1 while a result or pause panel is up, and is
    /// parked at y 1000 otherwise.
    /// </summary>
    private GameObject blackbg;

    /// <summary>
    /// Set by the first main-menu click so that later clicks do not start another Scene_UI load;
    /// reset clears it.
    /// </summary>
    private bool flag_ClickOnce;

    private Camera camUI;

    /// <summary>
    /// True while a changeService, gameStart or gamePoint banner is at full alpha and its fade has
    /// not yet started.
    /// </summary>
    public bool flagShowWarning;

    /// <summary>
    /// Returns the UI camera that Awake caches from the child named Camera.
    /// </summary>
    public Camera getCamUI()
    {
        Camera camTemp = null;
        if(camUI != null)
        {
            camTemp = camUI;
        }
        else
        {
            camUI = transform.Find( "Camera" ).GetComponent<Camera>();
        }
        return camTemp;
    }

    /// <summary>
    /// Caches each widget by its path under this object. If a child is renamed or moved, Find
    /// returns null and the following GetComponent or gameObject access throws. reset runs last
    /// because it needs the backdrop, the bars, and the spin and unlock objects found here.
    /// </summary>
    void Awake()
    {
        instance = this;

        player_pic = transform.Find( "Panel/Anchor_TopLeft/PlayerCountry" ).GetComponent<UISprite>();
        enemy_pic = transform.Find( "Panel/Anchor_TopLeft/EnemyCountry" ).GetComponent<UISprite>();

        enemyScore = transform.Find( "Panel/Anchor_TopLeft/Enemy_Score" ).GetComponent<UILabel>();
        playerScore = transform.Find( "Panel/Anchor_TopLeft/Player_Score" ).GetComponent<UILabel>();

        enemyForce = transform.Find( "Panel/Anchor_TopLeft/Enemy_spin_white" ).GetComponent<UISprite>();
        playerForce = transform.Find( "Panel/Anchor_TopLeft/Player_spin_white" ).GetComponent<UISprite>();
        // These transforms are cached because FixedUpdate touches them on every physics step.
        _enemyForceTransform = enemyForce.transform;
        _playerForceTransform = playerForce.transform;

        winOffset = transform.Find( "Panel/Anchor_Center/Win" ).gameObject;
        winOffset_tween = winOffset.GetComponent<TweenPosition>();

        winOffset_Complete = transform.Find( "Panel/Anchor_Center/WinComplete" ).gameObject;
        winOffset_Complete_tween = winOffset_Complete.GetComponent<TweenPosition>();

        loseOffset = transform.Find( "Panel/Anchor_Center/Lose" ).gameObject;
        loseOffset_tween = loseOffset.GetComponent<TweenPosition>();

        pauseOffset = transform.Find( "Panel/Anchor_Center/Pause" ).gameObject;
        pauseOffset_tween = pauseOffset.GetComponent<TweenPosition>();

        enemySpin = transform.Find( "Panel/Anchor_TopLeft/Enemy_spin" ).gameObject;
        _enemySpinTransform = enemySpin.transform;
        playerSpin = transform.Find( "Panel/Anchor_TopLeft/Player_spin" ).gameObject;
        _playerSpinTransform = playerSpin.transform;

        changeService = transform.Find( "Panel/Anchor_Center/Warning/changeService" ).gameObject;
        _changeServiceTransform = changeService.transform;
        changeService_Sprite = _changeServiceTransform.GetComponent<UISprite>();

        gameStart = transform.Find( "Panel/Anchor_Center/Warning/gameStart" ).gameObject;
        _gameStartTransform = gameStart.transform;
        gameStart_Sprite = _gameStartTransform.GetComponent<UISprite>();

        gamePoint = transform.Find( "Panel/Anchor_Center/Warning/gamePoint" ).gameObject;
        _gamePointTransform = gamePoint.transform;
        gamePoint_Sprite = _gamePointTransform.GetComponent<UISprite>();

        unlockNext = transform.Find( "Panel/Anchor_Center/Warning/UnlockNext" ).gameObject;
        _unlockNextTransform = unlockNext.transform;

        allUnlock = transform.Find( "Panel/Anchor_Center/Warning/AllUnlock" ).gameObject;
        _allUnlockTransform = allUnlock.transform;

        blackbg = transform.Find( "Panel/Anchor_Center/Warning/black_bg" ).gameObject;

        camUI = transform.Find( "Camera" ).GetComponent<Camera>();

        reset();
    }

    /// <summary>
    /// Returns the overlay to its opening state: flags from GameData, both bars empty and idle, and
    /// the backdrop, spin icons and unlock banners off screen.
    /// </summary>
    void reset()
    {
        flag_ClickOnce = false;

        resetPic();

        blackbg.transform.localPosition = new Vector3( 0, 1000, 0 );

        increaseEnemyForce = false;
        increasePlayerForce = false;
        resetForceScale();

        hideEnemySpin();
        hidePlayerSpin();
        hideUnlockNext();
        hideAllUnlock();

        flagShowWarning = false;

        // SceneFadeIn may be absent; Unity's object truth test also skips an instance that has
        // been destroyed.
        if(SceneFadeIn.instance)
        {
            SceneFadeIn.instance.reset( 0.04f );
        }
    }

    /// <summary>
    /// Repeats the growth and threshold logic of FixedUpdate, but with a step of 0.3 and going
    /// through the sprites' transforms.
    /// </summary>
    void ChangeForceTex()
    {
        if(GameState.state == GameState.State.inGame)
        {
            if(increaseEnemyForce)
            {
                if(enemyForce.transform.localScale.x <= 124)
                {
                    enemyForce.transform.localScale += new Vector3( 0.3f, 0, 0 );
                }
                else
                {
                    enemyForce.transform.localScale = new Vector3( 124f, 16.5f, 1 );
                }
            }

            if(increasePlayerForce)
            {
                if(playerForce.transform.localScale.x <= 124)
                {
                    playerForce.transform.localScale += new Vector3( 0.3f, 0, 0 );
                }
                else
                {
                    playerForce.transform.localScale = new Vector3( 124f, 16.5f, 1 );
                }
            }

            if(enemyForce.transform.localScale.x >= 41 && !canSpin_EnemyForce)
            {
                canSpin_EnemyForce = true;
            }
            if(enemyForce.transform.localScale.x < 41 && canSpin_EnemyForce)
            {
                canSpin_EnemyForce = false;
            }

            if(playerForce.transform.localScale.x >= 41 && !canSpin_PlayerForce)
            {
                canSpin_PlayerForce = true;
            }
            if(playerForce.transform.localScale.x < 41 && canSpin_PlayerForce)
            {
                canSpin_PlayerForce = false;
            }
        }
    }
    /// <summary>
    /// Grows a bar by 0.35 per physics step, so filling from 0 to 124 takes about 355 steps. The
    /// cap is tested before adding: at 124 the bar passes the &lt;= test and becomes 124.35, and on
    /// the next step it is snapped back to 124. Once full, the width therefore alternates between
    /// 124 and 124.35.
    /// </summary>
    void FixedUpdate()
    {
        if(GameState.state == GameState.State.inGame)
        {
            if(increaseEnemyForce)
            {
                if(_enemyForceTransform.localScale.x <= 124)
                {
                    _enemyForceTransform.localScale += new Vector3( 0.35f, 0, 0 );
                }
                else
                {
                    _enemyForceTransform.localScale = new Vector3( 124f, 16.5f, 1 );
                }
            }

            if(increasePlayerForce)
            {
                if(_playerForceTransform.localScale.x <= 124)
                {
                    _playerForceTransform.localScale += new Vector3( 0.35f, 0, 0 );
                }
                else
                {
                    _playerForceTransform.localScale = new Vector3( 124f, 16.5f, 1 );
                }
            }

            // A true canSpin means one minus call of 41 leaves the bar at zero or above; outside
            // inGame the flags are not updated.
            if(_enemyForceTransform.localScale.x >= 41 && !canSpin_EnemyForce)
            {
                canSpin_EnemyForce = true;
            }
            if(_enemyForceTransform.localScale.x < 41 && canSpin_EnemyForce)
            {
                canSpin_EnemyForce = false;
            }

            if(_playerForceTransform.localScale.x >= 41 && !canSpin_PlayerForce)
            {
                canSpin_PlayerForce = true;
            }
            if(_playerForceTransform.localScale.x < 41 && canSpin_PlayerForce)
            {
                canSpin_PlayerForce = false;
            }
        }
    }

    public void changePlayerScore( int newValue )
    {
        playerScore.text = newValue.ToString();
    }

    public void changeEnemyScore( int newValue )
    {
        enemyScore.text = newValue.ToString();
    }

    /// <summary>
    /// Empties both bars and stops their growth; the canSpin flags change only on the next in-game
    /// step.
    /// </summary>
    public void resetForceScale()
    {
        enemyForce.transform.localScale = new Vector3( 0, 16.5f, 1 );
        playerForce.transform.localScale = new Vector3( 0, 16.5f, 1 );
        increaseEnemyForce = false;
        increasePlayerForce = false;
    }

    /// <summary>
    /// No floor is applied here; when canSpin_EnemyForce is true, the width after subtracting 41
    /// stays at zero or above.
    /// </summary>
    public void minusEnmeyForce()
    {
        enemyForce.transform.localScale -= new Vector3( 41, 0, 0 );
    }

    public void minusPlayerForce()
    {
        playerForce.transform.localScale -= new Vector3( 41, 0, 0 );
    }

    #region win
    /// <summary>
    /// Brings the backdrop forward, then slides the win panel from y 1000 to the centre. Reset
    /// before Play restarts the tween from its new from value even if it has run before.
    /// </summary>
    public void showWinOffset()
    {
        blackbg.transform.localPosition = new Vector3( 0, 0, -1 );

        ChangeTweenState();
        winOffset_tween.from = new Vector3( 0, 1000, 0 );
        winOffset_tween.to = Vector3.zero;
        winOffset_tween.Reset();
        winOffset_tween.Play( true );

        // 播放广告
        GameData.saveadsCount( GameData.adsCount + 1 );
        // The count already includes this screen when showAds reads it 0.3 s later.
        StartCoroutine( showAds() );
    }
    /// <summary>
    /// Parks the backdrop and slides the panel from the centre up to y 3000, reusing the same tween
    /// with swapped ends.
    /// </summary>
    public void hideWinOffset()
    {
        blackbg.transform.localPosition = new Vector3( 0, 1000, 0 );

        ChangeTweenState();
        winOffset_tween.from = Vector3.zero;
        winOffset_tween.to = new Vector3( 0, 3000, 0 );
        winOffset_tween.Reset();
        winOffset_tween.Play( true );
    }
    /// <summary>
    /// Same show pattern as showWinOffset, but for the WinComplete panel, and it also adds to the
    /// ad count.
    /// </summary>
    public void showWinOffset_CompeleteUnlock()
    {
        blackbg.transform.localPosition = new Vector3( 0, 0, -1 );

        ChangeTweenState();
        winOffset_Complete_tween.from = new Vector3( 0, 1000, 0 );
        winOffset_Complete_tween.to = Vector3.zero;
        winOffset_Complete_tween.Reset();
        winOffset_Complete_tween.Play( true );

        // 播放广告
        GameData.saveadsCount( GameData.adsCount + 1 );
        StartCoroutine( showAds() );
    }
    public void hideWinOffset_CompeleteUnlock()
    {
        blackbg.transform.localPosition = new Vector3( 0, 1000, 0 );

        ChangeTweenState();
        winOffset_Complete_tween.from = Vector3.zero;
        winOffset_Complete_tween.to = new Vector3( 0, 3000, 0 );
        winOffset_Complete_tween.Reset();
        winOffset_Complete_tween.Play( true );
    }
    /// <summary>
    /// Moves on to the next opponent index in GameData and restarts the match by way of
    /// Scene_Empty.
    /// </summary>
    public void win_nextBtnClick()
    {
        GameData.saveoppCountry( GameData.oppCountry + 1 );
        UnityEngine.SceneManagement.SceneManager.LoadSceneAsync( "Scene_Empty" );
    }

    public void win_retryBtnClick()
    {
        UnityEngine.SceneManagement.SceneManager.LoadSceneAsync( "Scene_Empty" );
    }

    /// <summary>
    /// Only the first main-menu click loads Scene_UI; flag_ClickOnce stays set until reset runs
    /// again in a later Awake.
    /// </summary>
    public void win_mainMenuBtnClick()
    {
        if(!flag_ClickOnce)
        {
            UnityEngine.SceneManagement.SceneManager.LoadSceneAsync( "Scene_UI" );
            flag_ClickOnce = true;
        }
    }
    #endregion

    #region lose
    public void showLoseOffset()
    {
        blackbg.transform.localPosition = new Vector3( 0, 0, -1 );

        ChangeTweenState();
        loseOffset_tween.from = new Vector3( 0, 1000, 0 );
        loseOffset_tween.to = Vector3.zero;
        loseOffset_tween.Reset();
        loseOffset_tween.Play( true );

        // 播放广告
        GameData.saveadsCount( GameData.adsCount + 1 );
        StartCoroutine( showAds() );
    }
    public void hideLoseOffset()
    {
        blackbg.transform.localPosition = new Vector3( 0, 1000, 0 );

        ChangeTweenState();
        loseOffset_tween.from = Vector3.zero;
        loseOffset_tween.to = new Vector3( 0, 3000, 0 );
        loseOffset_tween.Reset();
        loseOffset_tween.Play( true );
    }
    public void lose_retryBtnClick()
    {
        UnityEngine.SceneManagement.SceneManager.LoadSceneAsync( "Scene_Empty" );
    }

    public void lose_mainMenuBtnClick()
    {
        if(!flag_ClickOnce)
        {
            UnityEngine.SceneManagement.SceneManager.LoadSceneAsync( "Scene_UI" );
            flag_ClickOnce = true;
        }
    }
    #endregion

    #region pause
    /// <summary>
    /// Switches off each gameplay controller's work flag and freezes the enemy, then sets timeScale
    /// to 0, which also halts FixedUpdate so the force bars keep their width. Invoke runs on scaled
    /// time, so the TweenPlayOver queued here fires only after time resumes.
    /// </summary>
    public void showPauseOffset()
    {
        ShadowFollowBall.instance.flag_CanWork = false;
        PlayerMoveController.instance.flag_CanWork = false;
        PlayerPosChangeController.instance.flag_CanWork = false;
        EnemyController.instance.flag_CanWork = false;
        BallController.instance.flag_canWork = false;
        CameraController.instance.flag_CanWork = false;

        EnemyController.instance.PauseMove();

        Time.timeScale = 0f;
        blackbg.transform.localPosition = new Vector3( 0, 0, -1 );

        ChangeTweenState();
        pauseOffset_tween.from = new Vector3( 0, 1000, 0 );
        pauseOffset_tween.to = Vector3.zero;
        pauseOffset_tween.Reset();
        pauseOffset_tween.Play( true );
    }
    /// <summary>
    /// Mirrors showPauseOffset: it restores the work flags, resumes the enemy and sets timeScale
    /// back to 1 before sliding the panel away.
    /// </summary>
    public void hidePauseOffset()
    {
        ShadowFollowBall.instance.flag_CanWork = true;
        PlayerMoveController.instance.flag_CanWork = true;
        PlayerPosChangeController.instance.flag_CanWork = true;
        EnemyController.instance.flag_CanWork = true;
        BallController.instance.flag_canWork = true;
        CameraController.instance.flag_CanWork = true;

        EnemyController.instance.ResumeMove();

        Time.timeScale = 1f;
        blackbg.transform.localPosition = new Vector3( 0, 1000, 0 );

        ChangeTweenState();
        pauseOffset_tween.from = Vector3.zero;
        pauseOffset_tween.to = new Vector3( 0, 3000, 0 );
        pauseOffset_tween.Reset();
        pauseOffset_tween.Play( true );
    }
    /// <summary>
    /// Pauses only from inGame, and saves that state in preState before switching so that resume
    /// can return to it.
    /// </summary>
    public void pause_pauseBtnClick()
    {
        if(GameState.state == GameState.State.inGame)
        {
            pauseTweenOverShowAds.instance.flag_FadeIn = true;
            showPauseOffset();
            GameController.instance.hidePaddle();
            GameState.preState = GameState.state;
            GameState.state = GameState.State.pause;
        }
    }

    public void pause_resumeBtnClick()
    {
        hidePauseOffset();
        GameController.instance.showPaddle();
        // Returns to the saved state; preState then holds that same state.
        GameState.state = GameState.preState;
        GameState.preState = GameState.state;
    }

    public void pause_retryBtnClick()
    {
        UnityEngine.SceneManagement.SceneManager.LoadSceneAsync( "Scene_Empty" );
    }

    public void pause_mainMenuBtnClick()
    {
        if(!flag_ClickOnce)
        {
            UnityEngine.SceneManagement.SceneManager.LoadSceneAsync( "Scene_UI" );
            flag_ClickOnce = true;
        }
    }

    /// <summary>
    /// After 0.4 s, shows an interstitial once GameData.pauseCount is 2 or more.
    /// </summary>
    IEnumerator showPauseAds()
    {
        yield return new WaitForSeconds( 0.4f );
        if(GameData.pauseCount >= 2)
        {
            GameData.interShowAdmobIntertitial();
        }
    }
    #endregion

    /// <summary>
    /// Places the icon and hides it 0.5 s later. Hiding adds 3000 to y rather than setting it, and
    /// each show resets the position, so repeated hides only push the icon further away.
    /// </summary>
    public void showEnemySpin()
    {
        _enemySpinTransform.localPosition = new Vector3( 180, -287f, 0 );
        Invoke( "hideEnemySpin", 0.5f );
    }

    public void hideEnemySpin()
    {
        _enemySpinTransform.localPosition += new Vector3( 0, 3000, 0 );
    }

    public void showPlayerSpin()
    {
        _playerSpinTransform.localPosition = new Vector3( 180, -125f, 0 );
        Invoke( "hidePlayerSpin", 0.5f );
    }

    public void hidePlayerSpin()
    {
        _playerSpinTransform.localPosition += new Vector3( 0, 3000, 0 );
    }

    #region changeServiceLabels
    /// <summary>
    /// Shows the banner at full alpha and starts its fade 1.5 s later.
    /// </summary>
    public void showChangeService()
    {
        flagShowWarning = true;
        changeService_Sprite.color = new Color( 1, 1, 1, 1 );
        Invoke( "hideChangeService", 1.5f );
    }

    /// <summary>
    /// The first call creates a 0.5 s fade from alpha 1 to 0 on the banner; later calls rewind and
    /// replay that same tween.
    /// </summary>
    void hideChangeService()
    {
        flagShowWarning = false;
        if(changeService_tween == null)
        {
            changeService_tween = changeService.AddComponent<TweenAlpha>();
            changeService_tween.from = 1;
            changeService_tween.to = 0;
            changeService_tween.duration = 0.5f;
        }
        else
        {
            changeService_tween.Reset();
            changeService_tween.Play( true );
        }
    }

    public void showGameStart()
    {
        flagShowWarning = true;
        gameStart_Sprite.color = new Color( 1, 1, 1, 1 );
        Invoke( "hideGameStart", 1.5f );
    }

    public void hideGameStart()
    {
        flagShowWarning = false;
        if(gameStart_tween == null)
        {
            gameStart_tween = gameStart.AddComponent<TweenAlpha>();
            gameStart_tween.from = 1;
            gameStart_tween.to = 0;
            gameStart_tween.duration = 0.5f;
        }
        else
        {
            gameStart_tween.Reset();
            gameStart_tween.Play( true );
        }
    }

    public void showGamePoint()
    {
        flagShowWarning = true;
        gamePoint_Sprite.color = new Color( 1, 1, 1, 1 );
        Invoke( "hideGamePoint", 1.5f );
    }

    public void hideGamePoint()
    {
        flagShowWarning = false;
        if(gamePoint_tween == null)
        {
            gamePoint_tween = gamePoint.AddComponent<TweenAlpha>();
            gamePoint_tween.from = 1;
            gamePoint_tween.to = 0;
            gamePoint_tween.duration = 0.5f;
        }
        else
        {
            gamePoint_tween.Reset();
            gamePoint_tween.Play( true );
        }
    }

    /// <summary>
    /// Centres the banner for 1.5 s. Hiding sets y to 3000 outright, so extra hide calls leave it
    /// in the same place.
    /// </summary>
    public void showUnlockNext()
    {
        _unlockNextTransform.localPosition = new Vector3( 0, 0, 0 );
        Invoke( "hideUnlockNext", 1.5f );
    }

    public void hideUnlockNext()
    {
        _unlockNextTransform.localPosition = new Vector3( 0, 3000, 0 );
    }

    public void showAllUnlock()
    {
        _allUnlockTransform.localPosition = new Vector3( 0, 0, 0 );
        Invoke( "hideAllUnlock", 1.5f );
    }

    public void hideAllUnlock()
    {
        _allUnlockTransform.localPosition = new Vector3( 0, 3000, 0 );
    }
    #endregion

    public void showRateApp()
    {
        return;
    }

    public void hideRateApp()
    {
        return;
    }

    /// <summary>
    /// Raises flag_TweenIsPlaying and queues TweenPlayOver 0.53 s of scaled time later. Overlapping
    /// calls each queue their own clear, so the first one to fire clears the flag.
    /// </summary>
    void ChangeTweenState()
    {
        flag_TweenIsPlaying = true;
        Invoke( "TweenPlayOver", 0.53f );
    }

    void TweenPlayOver()
    {
        flag_TweenIsPlaying = false;
    }

    /// <summary>
    /// Waits 0.3 s, then reads the count its caller has already saved. Counts below 5 show an
    /// interstitial only at exactly 3, and counts of 5 or more show one every time. For example, 3
    /// shows an ad, 4 does not, and 5 and 6 both do.
    /// </summary>
    IEnumerator showAds()
    {
        yield return new WaitForSeconds( 0.3f );

        if(GameData.adsCount < 5)
        {
            // 插屏广告
            if(GameData.adsCount == 3)
            {
                GameData.interShowAdmobIntertitial();
            }
        }
        else
        {
            // 插屏广告
            GameData.interShowAdmobIntertitial();
        }
    }

    /// <summary>
    /// Maps country indexes 1 to 10 to flag sprite names for both sides; any other index leaves
    /// that sprite unchanged.
    /// </summary>
    void resetPic()
    {
        switch(GameData.ownCountry)
        {
            case 1:
                player_pic.spriteName = "p_flagAustria";
                break;
            case 2:
                player_pic.spriteName = "p_flaggerman";
                break;
            case 3:
                player_pic.spriteName = "p_flagBritish";
                break;
            case 4:
                player_pic.spriteName = "p_flagusa";
                break;
            case 5:
                player_pic.spriteName = "p_flagRomania";
                break;
            case 6:
                player_pic.spriteName = "p_flagswedish";
                break;
            case 7:
                player_pic.spriteName = "p_flagCzech";
                break;
            case 8:
                player_pic.spriteName = "p_flagitaly";
                break;
            case 9:
                player_pic.spriteName = "p_flagjapan";
                break;
            case 10:
                player_pic.spriteName = "p_flagchina";
                break;
            default:
                break;
        }

        switch(GameData.oppCountry)
        {
            case 1:
                enemy_pic.spriteName = "p_flagAustria";
                break;
            case 2:
                enemy_pic.spriteName = "p_flaggerman";
                break;
            case 3:
                enemy_pic.spriteName = "p_flagBritish";
                break;
            case 4:
                enemy_pic.spriteName = "p_flagusa";
                break;
            case 5:
                enemy_pic.spriteName = "p_flagRomania";
                break;
            case 6:
                enemy_pic.spriteName = "p_flagswedish";
                break;
            case 7:
                enemy_pic.spriteName = "p_flagCzech";
                break;
            case 8:
                enemy_pic.spriteName = "p_flagitaly";
                break;
            case 9:
                enemy_pic.spriteName = "p_flagjapan";
                break;
            case 10:
                enemy_pic.spriteName = "p_flagchina";
                break;
            default:
                break;
        }
    }
}
