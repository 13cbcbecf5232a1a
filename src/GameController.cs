/*
 * Runs one match. A static GameState drives GameController.Update, which resets table and scores,
 * watches Escape and double taps during play, and after a win or loss unlocks the next opponent or
 * shows the result panel. ClearPingPong disables the paddle, camera and shadow controllers and
 * then calls whetherInitBall, which checks for 11 points with a two-point margin and picks the
 * server; Init_Ball then fetches the pooled ball, places it at the server's point and re-arms the
 * controllers through SetPingPong. MathUtil supplies the random helpers the opponent paddle uses.
 */
using UnityEngine;

/// <summary>
/// Static, so every script shares one state; preState holds where a pause returns to.
/// </summary>
public struct GameState{
	public static State preState;
	public static State state = State.reset;
	public enum State{
		reset,
		inGame,
		gameOver,
		nextLevel,
		pause,
		empty
	}
}



public class MathUtil{
	/// <summary>
	/// Integer Random.Range(0,100) gives 0 to 99, so p 0.3 makes target 30 and 30 of 100 rolls
	/// succeed; p 0 never succeeds and p 1 or more always does.
	/// </summary>
	public static bool isProbalilityTrue(float p){
		int max = 100;
		float target = p*max;
		return (Random.Range (0, max) < target);
	}

    /// <summary>
    /// Reseeds UnityEngine.Random from the clock's tick count, cut to int, on every call, which
    /// changes every later Random draw as well, then returns a float in the range.
    /// </summary>
    public static float RandomNum(float min,float max)    
    {
        long tick = System.DateTime.Now.Ticks;       
        Random.seed = (int)tick;

        return Random.Range(min, max);
    }
}

public class GameController : MonoBehaviour
{
    public static GameController instance = null;
	
	private UIController uiCtrl;
	private ShadowFollowBall shadowfollowCtrl;
	private PlayerMoveController playermoveCtrl;
	private PlayerPosChangeController playposchangeCtrl;
	private EnemyController enemyCtrl;
	private BallController ballCtrl;
	private CameraController camCtrl;
	private AudioController audioCtrl;
    private ObjectPool objectCtrl;
    
    /// <summary>
    /// Lets the gameOver and nextLevel branches run their one-time work once; reset sets it back to
    /// true.
    /// </summary>
    private bool Play_Once;

    private Renderer diban_Obj;//地板渲染器组件
	public Material[] color;//地板颜色数组

    private Renderer zhuomian_Obj;
    public Material[] color_zhuomian;//桌面颜色数组

    private Transform player_obj;//玩家拍子
    private Transform enemy_obj;//对手拍子

    private GameObject Init_point_player;//玩家球拍初始化位置
    private GameObject Init_point_enemy;//对手球拍初始化位置

    /// <summary>
    /// Reset makes the player the server, and whetherInitBall always swaps these two together.
    /// </summary>
    public bool player_order;//玩家发球
    public bool enemy_order;//对手发球

    /// <summary>
    /// Serves by the current server outside deuce; whetherInitBall switches server when it reaches
    /// 2.
    /// </summary>
    private int init_count;//小球2轮换一次

    //乒乓球预制资源
    public Transform pingpong;//小球    
    public Rigidbody pingpongRig;

    public int playerScore;//玩家分数
    public int enemyScore;//对手分数

    public bool fuzhu_doubleWin_player;//辅助值:如果两个职业胜利了,判断图片显示
    public bool fuzhu_doubleWin_enemy;

    /// <summary>
    /// Seconds spent in nextLevel before the win panel appears.
    /// </summary>
    private float unLockOrAllOpponent_Show;

    /// <summary>
    /// Cleared when no unlock happens, which cuts that wait from 3 s to 0.5 s.
    /// </summary>
    private bool showUnlock= true;

    /// <summary>
    /// Both are cleared by reset and again before every serve in Init_Ball.
    /// </summary>
    public bool IllegalShot_Player;//玩家犯规判断
    public bool IllegalShot_Enemy;//对手犯规判断
	
	//新增部分
	public bool Player_SpinMode_On;
	/// <summary>
	/// True while no finger is down, so a held touch counts as one tap.
	/// </summary>
	private bool Touch_Cancel = true;
	//Touch次数
	private int Touch_cishu;
	//Touch的时间
	private	float Touch_Time;
	//上一次Touch的时间
	private float Touch_preTime;	
	//是否进入对手发球状态,对手发球
	public bool Enemy_SpinMode_On;
	
	//img_SpinImage图片的切换开关
	public bool Player_SpinLabelShow;
	public bool Enemy_SpinLabelShow;
    private bool CallAdvertisement;

    public static int count;
    public float des;
    public string str = string.Empty;
	
	
    void Awake()
    {
		// With multi-touch off, touch 0 is the only finger the double-tap check needs to read.
		Input.multiTouchEnabled=false;
        Time.timeScale = 1;
        Application.targetFrameRate = 200;

        instance = this;
        //获得地板组件
        diban_Obj = GameObject.Find("Model").transform.FindChild("Plane").GetComponent<Renderer>();
        //获得桌面子物体的组件
        zhuomian_Obj = GameObject.Find("Model").transform.FindChild("zhuomian").GetComponent<Renderer>();
        //获得玩家拍子组件
        player_obj = GameObject.Find("Player").transform;
        //获得对手拍子组件
        enemy_obj = GameObject.Find("Enemy").transform;

        //初始化位置
        Init_point_player = GameObject.Find("Init_point_Player");
        Init_point_enemy = GameObject.Find("Init_point_Enemy");//这两个空物体的挂载在Model目录下



        // Materials follow GameData.oppCountry, so it must be set before this Awake runs.
        resetFloorAndTabelMat();
        GameState.state = GameState.State.reset;
    }
	
	void Start(){
		// Each controller sets its instance in Awake, so reading them in Start finds them set.
		uiCtrl = UIController.instance;
		shadowfollowCtrl = ShadowFollowBall.instance;
		playermoveCtrl = PlayerMoveController.instance;
		playposchangeCtrl = PlayerPosChangeController.instance;
		enemyCtrl = EnemyController.instance;
		ballCtrl = BallController.instance;
		camCtrl = CameraController.instance;
		audioCtrl = AudioController.instance;
        objectCtrl = ObjectPool.instance;
    }
    void Update()
    {
		switch(GameState.state){
			// Reset lasts one frame: paddles and camera go back, scores and every flag are zeroed,
			// the first ball is served and the state moves to inGame.
			case GameState.State.reset:
                //拉幕状态
                uiCtrl.showGameStart();  
                //拍子位置调节
                player_obj.localPosition = new Vector3(0, 1.55f,-0.74f);
                player_obj.rotation = Quaternion.Euler(350,180, 180);//端起拍子的角度

                //摄像机位置刚开始
                Camera.main.transform.localPosition=new Vector3(0,2.65f,-2.55f);

                player_order = true;
                enemy_order = false;
                init_count = 0;//共用
                playerScore = 0;
                enemyScore = 0;//共用
                uiCtrl.changePlayerScore(playerScore);
                uiCtrl.changeEnemyScore(enemyScore);

                fuzhu_doubleWin_enemy = false;
                fuzhu_doubleWin_player = false;

                unLockOrAllOpponent_Show = 0;
                showUnlock = true;

               IllegalShot_Enemy = false;
               IllegalShot_Player = false;

                uiCtrl.increasePlayerForce = false;
                uiCtrl.increaseEnemyForce = false;

                Player_SpinMode_On = false;
                Player_SpinLabelShow = false;
                Enemy_SpinMode_On = false;
                Enemy_SpinLabelShow = false;

                Touch_cishu = 0;
                Touch_Cancel = true;
                Touch_Time = 0;
                Touch_preTime = 0;

                BallController.Move_dir_back = false;
                BallController.Move_dir_forward = false;
                    CallAdvertisement = true;
                    Play_Once = true;

                // At 0-0 whetherInitBall cannot end the match, so it serves from the player's
                // point and the inGame assignment below stands.
                whetherInitBall();
				GameState.state = GameState.State.inGame;
                break;
            case GameState.State.inGame:
                // Escape hides paddles and ball, shows the pause panel and saves inGame for the
                // resume.
                if (Input.GetKeyUp(KeyCode.Escape))
                {
                    uiCtrl.showPauseOffset();
                    hidePaddle();

                    GameState.preState = GameState.state;
                    GameState.state = GameState.State.pause;
                }

                // 在玩家发球的状态下,先关闭力量值的自动生成
                if (!Player_SpinMode_On && uiCtrl.canSpin_PlayerForce)
				{
					// This clock runs only while spin can be armed; Init_Ball and
					// playerSpinModeRest set it back to 0.
					Touch_Time += Time.deltaTime;
					if(Input.touchCount != 0)
					{
						if(Input.GetTouch(0).phase == TouchPhase.Began)
						{
							if(Touch_Cancel)
							{
								Touch_cishu++;
								if(Touch_cishu == 1)
						   		{
									Touch_preTime = Touch_Time;//记录第一次Touch的时间
						   		}
								if((Touch_Time-Touch_preTime <= 0.25f))
					   	  		{
							  		if(Touch_cishu == 2)
                               		{//双击事件
										//玩家旋转模式为真
										Player_SpinMode_On = true;
										Player_SpinLabelShow = true;
										uiCtrl.minusPlayerForce();
										uiCtrl.showPlayerSpin();//显示标签
                                   	}
					   	  		}else{
						   	  		Touch_cishu = 0;
					   	  		}
								Touch_Cancel = false;
							}
					 	}else{
						 	// Touch_Cancel returns to true only when the finger lifts, so the next
						 	// Began can count.
						 	if(Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled){
							 	Touch_Cancel = true;
						 	}
				     	}
				 	}
			    }
                break;
            case GameState.State.gameOver:
                // Paddles are raised 3000 units, and the state becomes empty so this block does
                // not run again.
                if (Play_Once)
                {
                    //音效
                    audioCtrl.playWhichClip(AudioName.boo);

                    //拍子移出屏幕
                    player_obj.localPosition += new Vector3(0, 3000f, 0);
                    enemy_obj.localPosition += new Vector3(0, 3000f, 0);
                    uiCtrl.showLoseOffset();


                    fuzhu_doubleWin_enemy = false;
                    fuzhu_doubleWin_player = false;
                    // A full collection is forced here, while play has stopped.
                    System.GC.Collect();

                    GameState.state = GameState.State.empty;
                    Play_Once = false;
                }
                break;
            case GameState.State.nextLevel:
                if (Play_Once)
                {
                    //音效
                    audioCtrl.playWhichClip(AudioName.applauseBig);

                    // Each level follows one rule: opponents 1 to 8 read lock slot oppCountry-1,
                    // and when it is true the next opponent is unlocked and the unlock-next panel
                    // shown; opponent 9 shows the all-unlocked panel instead; otherwise showUnlock
                    // is cleared. In both branches the level event is logged with oppCountry+1.
                    switch (GameData.gameLevel)//解锁第二个判断跟整把锁
                    {
                        case 0:
                            //Novice
                            if (GameData.oppCountry <= 8)//每打败一个选手解锁一个下个选手,这里判断顺序上的意义
                            {
                                if (GameData.locksNovice[GameData.oppCountry - 1])
                                {
                                    GameData.unlockLockNovice(GameData.oppCountry);
                                    uiCtrl.showUnlockNext();
                                }
                                else
                                {
                                    showUnlock = false;
                                }

                                GameData.internalflurrylogeventLevelNum(GameData.oppCountry + 1);
                            }
                            else if (GameData.oppCountry == 9)
                            {

                                if (GameData.locksNovice[GameData.oppCountry - 1])
                                {
                                    GameData.unlockLockNovice(GameData.oppCountry);

                                    uiCtrl.showAllUnlock();
                                }
                                else
                                {
                                    showUnlock = false;
                                }

                                GameData.internalflurrylogeventLevelNum(GameData.oppCountry + 1);
                            }

                            break;
                        case 1:
                            //Intermediate

                            if (GameData.oppCountry <= 8)
                            {
                                if (GameData.locksIntermediate[GameData.oppCountry - 1])
                                {
                                    GameData.unlockLockIntermediate(GameData.oppCountry);
                                    uiCtrl.showUnlockNext();
                                }
                                else
                                {
                                    showUnlock = false;
                                }

                                GameData.internalflurrylogeventLevelNum(GameData.oppCountry + 1);
                            }
                            else if (GameData.oppCountry == 9)
                            {

                                if (GameData.locksIntermediate[GameData.oppCountry - 1])
                                {
                                    GameData.unlockLockIntermediate(GameData.oppCountry);

                                    uiCtrl.showAllUnlock();
                                }
                                else
                                {
                                    showUnlock = false;
                                }

                                GameData.internalflurrylogeventLevelNum(GameData.oppCountry + 1);
                            }

                            break;
                        case 2:
                            //Hard

                            //解第二个锁,和对手个数有关
                            if (GameData.oppCountry <= 8)
                            {
                                if (GameData.locksHard[GameData.oppCountry - 1])
                                {
                                    GameData.unlockLockHard(GameData.oppCountry);
                                    uiCtrl.showUnlockNext();
                                }
                                else
                                {
                                    showUnlock = false;
                                }

                                GameData.internalflurrylogeventLevelNum(GameData.oppCountry + 1);
                            }
                            else if (GameData.oppCountry == 9)//每打败一个选手解锁一个下个选手,这里判断顺序上的意义
                            {

                                if (GameData.locksHard[GameData.oppCountry - 1])
                                {
                                    GameData.unlockLockHard(GameData.oppCountry);

                                    uiCtrl.showAllUnlock();
                                }
                                else
                                {
                                    showUnlock = false;
                                }

                                GameData.internalflurrylogeventLevelNum(GameData.oppCountry + 1);
                            }
                            break;
                        default:
                            break;
                    }

                    fuzhu_doubleWin_enemy = false;
                    fuzhu_doubleWin_player = false;
                    Play_Once = false;
                }
                // This runs every frame until a branch moves to empty: opponent 10 gets the
                // completion panel at once, others wait 3 s after an unlock or 0.5 s without one
                // before the win panel.
                if (GameData.oppCountry == 10)
                {
                    uiCtrl.showWinOffset_CompeleteUnlock();
                    player_obj.localPosition += new Vector3(0, 3000f, 0);
                    enemy_obj.localPosition += new Vector3(0, 3000f, 0);
                    System.GC.Collect();

                    GameState.state = GameState.State.empty;
                }
                else
                {
                    if (showUnlock)
                    {
                        unLockOrAllOpponent_Show += Time.deltaTime;
                        if (unLockOrAllOpponent_Show >= 3f)
                        {
                            player_obj.localPosition += new Vector3(0, 3000f, 0);
                            enemy_obj.localPosition += new Vector3(0, 3000f, 0);
                            uiCtrl.showWinOffset();
                            System.GC.Collect();

                            GameState.state = GameState.State.empty;
                        }
                    }
                    else
                    {
                        unLockOrAllOpponent_Show += Time.deltaTime;
                        if (unLockOrAllOpponent_Show >= 0.5f)
                        {
                            player_obj.localPosition += new Vector3(0, 3000f, 0);
                            enemy_obj.localPosition += new Vector3(0, 3000f, 0);
                            uiCtrl.showWinOffset();
                            System.GC.Collect();

                            GameState.state = GameState.State.empty;
                        }
                    }
                }

                break;
            case GameState.State.pause:
                // A second Escape restores paddles and ball and returns to the saved state.
                if (Input.GetKeyUp(KeyCode.Escape))
                {
                    uiCtrl.hidePauseOffset();
                    showPaddle();

                    GameState.state = GameState.preState;
                    GameState.preState = GameState.state;
                }
                break;
            case GameState.State.empty:
                break;

            default:
                break;


        }


    }

    /// <summary>
    /// Only raises the score and its display; the match is judged at the next whetherInitBall.
    /// </summary>
    public void addPlayerScore()
    {
        playerScore++;
        uiCtrl.changePlayerScore(playerScore);
    }

    /// <summary>
    /// Only raises the score and its display; the match is judged at the next whetherInitBall.
    /// </summary>
    public void addEnemyScore()
    {
        enemyScore++;
        uiCtrl.changeEnemyScore(enemyScore);
    }

    /// <summary>
    /// Judges the match before each serve: 11-9 is a player win and 9-11 a loss, but 11-10 plays on
    /// under deuce, where a two-point lead is needed, so 12-10 wins and 10-12 loses. When the match
    /// ends, the state changes and no ball is served.
    /// </summary>
    public void whetherInitBall()
    {
        //两局之间游戏胜利判断，如果到了11分，直接ok
        if (playerScore >= 11 && enemyScore < 10)//这是玩家赢了
        {
            GameState.state = GameState.State.nextLevel;
        }
        else if (enemyScore >= 11 && playerScore < 10)
        {
            GameState.state = GameState.State.gameOver;
        }
        else if (playerScore >= 10 && enemyScore >= 10)//10分平手
        {
            if(Mathf.Abs(playerScore-enemyScore)==2)//绝杀判断
            {
                if (playerScore > enemyScore)
                {
                    GameState.state = GameState.State.nextLevel;
                }
                else
                {
                    GameState.state = GameState.State.gameOver;
                }

            }
            else
            {
                //开始10-10以后,2轮发球换轮发球权
                if (init_count == 2)
                {
                    if (player_order)
                    {
                        //提示换发球权
                        uiCtrl.showChangeService();

                        player_order = false;
                        enemy_order = true;
                        Init_Ball(Init_point_enemy);
                        init_count = 0;
                    }
                    else if (enemy_order)
                    {
                        //提示换发球权
                        uiCtrl.showChangeService();

                        enemy_order = false;
                        player_order = true;
                        Init_Ball(Init_point_player);
                        init_count = 0;
                    }

                }
                else if (init_count == 1)
                {
                    //init_count=1
                    if (player_order)
                    {

                        Init_Ball(Init_point_player);
                        init_count = 0;
                    }
                    else if (enemy_order)
                    {

                        Init_Ball(Init_point_enemy);
                        init_count = 0;
                    }

                }
                else if (init_count == 0)
                {
                    //第一个发球权
                    if (player_order)
                    {
                        //提示换发球权
                        uiCtrl.showChangeService();

                        player_order = false;
                        enemy_order = true;
                        Init_Ball(Init_point_enemy);
                    }
                    else if (enemy_order)
                    {
                        //提示换发球权
                        uiCtrl.showChangeService();

                        enemy_order = false;
                        player_order = true;
                        Init_Ball(Init_point_player);
                    }

                }
            }
        }
        else
        {   
            //两轮切换发球权
            if (init_count == 2)
            {
				//发球权更换
                if (player_order)
                {
                    //提示换发球权
                    uiCtrl.showChangeService();

					player_order=false;
                    enemy_order=true;
                    init_count=0;
                }
                else if (enemy_order)
                {
                    //提示换发球权
                    uiCtrl.showChangeService();

					enemy_order=false;
                    player_order=true;
                    init_count=0;
                }
            }

            //进入游戏后初始化球的位置
            if (player_order)
			{
				Init_Ball(Init_point_player);
            }else if(enemy_order){
				Init_Ball(Init_point_enemy);
			}
        }
    }

	/// <summary>
	/// Clears the player's spin mode and double-tap tracking so a fresh double tap is needed.
	/// </summary>
	public void playerSpinModeRest()
	{
		Touch_cishu = 0;
		Touch_Cancel = true;
		Player_SpinMode_On = false;
		Touch_Time = 0;
		Touch_preTime = 0;
	}
	
	//对手旋转状态的改变
	public bool changeEnemySpinState(){
		bool flag = false;

        // Only when the opponent's spin force is available: Random.Range(1,100) gives 1 to 99, and
        // rolls up to 15 plus 5 per level enter spin mode, so 15 of 99 at level 0 and 25 of 99 at
        // level 2. Otherwise it returns false.
        if (uiCtrl.canSpin_EnemyForce)
        {
            int roll = Random.Range(1, 100);//1~99
            if (roll >= 1 && roll <= 15 + GameData.gameLevel * 5)//进入高难模式后,这个随机区间会增大
            {
                //进入发力量池改变状态
                Enemy_SpinMode_On = true;
                Enemy_SpinLabelShow = true;
                uiCtrl.minusEnmeyForce();
                uiCtrl.showEnemySpin();//显示标签
                flag = true;
            }
            else
            {
                flag = false;
            }
        }

        return flag;
	}
    
    void Init_Ball(GameObject init_point)
    {
		//从对象池里调用Ball单利
		if (pingpong == null)
		{
			// Asking the pool again resets a ball that already exists; the returned object is kept
			// only on the first call.
			pingpong = objectCtrl.GetObjectBall().transform;
		}else{
			objectCtrl.GetObjectBall();
		}

		//拿到球身刚体组件
		if (pingpongRig == null)
		{
			pingpongRig = pingpong.GetComponent<Rigidbody>();
		}

		//小球初始位置
		pingpong.position = init_point.transform.position;
		pingpong.eulerAngles = Vector3.zero;
		// Re-arms the opponent, player, camera and shadow controllers for this rally once the ball
		// is placed.
		SetPingPong();
	
        //对手开始位置
        enemy_obj.localPosition = new Vector3(0,1.55f,2);

        Touch_Cancel = true;
		
		//新增部分-随机玩家发球判断
		Touch_cishu = 0;
		Touch_Time = 0;
		Touch_preTime = 0;

       //发球
        IllegalShot_Player = false;
        IllegalShot_Enemy = false;
        
        // Deuce serves are not counted, since whetherInitBall sets the serve order there.
        if (playerScore >= 10 && enemyScore >= 10)
        {
            //大局结束

        }
        else
        {
            //小局结束,强制初始化
            init_count++;
        }


        // Game point appears 0.2 s later when one side has 10 or more and the other fewer than 10,
        // as at 10-7, or when deuce stands one point apart, as at 11-10; at 10-10 it does not.
        if((playerScore>=10&&enemyScore<10)||(enemyScore>=10&& playerScore < 10)||(playerScore>=10&&enemyScore>=10&&Mathf.Abs(playerScore - enemyScore)==1))
        {
            Invoke("showGamePoint", 0.2f);
        }
    }
    void showGamePoint()
    {
        uiCtrl.showGamePoint();//出现当前分数
    }
    //新增部分结束
    
    //隐藏球拍
    public void showPaddle(){
        // Adds 3000 to y for both paddles and the ball; the pause branch calls it on resume after
        // hidePaddle subtracted the same amount.
        player_obj.localPosition += new Vector3(0, 3000f, 0);
        enemy_obj.localPosition += new Vector3(0, 3000f, 0);
        pingpong.localPosition += new Vector3(0, 3000f, 0);
    }
    //显示球拍
	public void hidePaddle()
    {
        // Moves both paddles and the ball 3000 units down on y while paused.
        player_obj.localPosition -= new Vector3(0, 3000f, 0);
        enemy_obj.localPosition -= new Vector3(0, 3000f, 0);
        pingpong.localPosition -= new Vector3(0, 3000f, 0);
    }
    void OnApplicationFocus(bool focus)
    {
    }
    /// <summary>
    /// 重置地板渲染器的颜色
    /// </summary>
    void resetFloorAndTabelMat()
    {
        //国旗图片
        if (GameData.oppCountry == 1)//阿拉伯
        {
            diban_Obj.material = color[0];
        }
        else if (GameData.oppCountry == 2)//朝鲜
        {
            diban_Obj.material = color[1];
        }
        else if (GameData.oppCountry == 3)//中国
        {
            diban_Obj.material = color[2];
        }
        else if (GameData.oppCountry == 4)//德国
        {
            diban_Obj.material = color[3];
        }
        else if (GameData.oppCountry == 5)//日本
        {
            diban_Obj.material = color[4];
        }
        else if (GameData.oppCountry == 6)//波兰
        {
            diban_Obj.material = color[5];
        }
        else if (GameData.oppCountry == 7)//罗马尼亚
        {
            diban_Obj.material = color[6];
        }
        else if (GameData.oppCountry == 8)//瑞典
        {
            diban_Obj.material = color[7];
        }
        else if (GameData.oppCountry == 9)//西班牙
        {
            diban_Obj.material = color[8];
        }
        else //美国
        {
            // Opponents 1 to 9 use color[oppCountry-1]; any other value, 10 or 0 included, uses
            // color[9], so color needs ten entries.
            diban_Obj.material = color[9];
        }

        //点状图片
        if (GameData.oppCountry % 2 != 0)//奇数
        {
            // Odd opponent numbers get the first table material, even ones the second.
            zhuomian_Obj.material = color_zhuomian[0];
        }
        else//偶数
        {
            zhuomian_Obj.material = color_zhuomian[1];
        }

        if (CombineMeshRender.instance)//提高效能,使用一次模型网格合并
        {
            // Runs after both materials are assigned.
            CombineMeshRender.instance.CombineMesh();
        }
    }

    public void ClearPingPong()
    {
        // Every rally controller is disabled and the ball reset before whetherInitBall, because
        // Init_Ball re-enables them through SetPingPong; if the match has ended nothing is served
        // and they stay off.
        enemyCtrl.ClearPingPong();
        playermoveCtrl.ClearPingPong();
        camCtrl.ClearPingPong();
        shadowfollowCtrl.ClearPingPong();
		objectCtrl.clearBall();
		whetherInitBall ();
	}
	  
	public void SetPingPong()
    {		
		// Init_Ball calls this after placing the ball; the opponent and camera controllers cache
		// the ball on their first call.
		enemyCtrl.SetPingPong();
		playermoveCtrl.SetPingPong();
		camCtrl.SetPingPong();
		shadowfollowCtrl.SetPingPong(); 
	}
}
