/*
 * Drives the opponent paddle as a tween state machine. SetPingPong arms it for a rally and, when
 * the opponent serves, schedules the serve; setDes sends it toward a ball's x; the trigger
 * collider turns a touch into a hit and a forward swing; ClearPingPong kills all tweens and idles
 * it. CalculateMove starts the tween for the current state, and the serve and swing tweens chain
 * into the next state from their completion callbacks. Update tilts the paddle every frame from
 * its x, and Awake derives tween durations from level and opponent, so smaller values mean a
 * faster paddle.
 */
using UnityEngine;
using DG.Tweening;

public class EnemyController : MonoBehaviour
{
    public static EnemyController instance;

    private EnemyPaddlleState state;

    private GameController gameCtrl;
    private BallController ballCtrl;

    public bool flag_CanWork;

    private Transform myTransfrom;

    private Transform mainCamTransform;

    private PaddlePosTurn rotRange;

    private Vector3 targetRot;

    private Transform pingpong;

    private Rigidbody pingpongRig;
    /// <summary>
    /// Serve x picked by setDesX; SetPingPong always calls setDesX before scheduling a serve, so
    /// the 100 set in Awake is replaced before it is used.
    /// </summary>
    private float X_Move;

    private float pingpongPosX;

    private int fuzhu_a;

    private float DesPosX;

    private BoxCollider boxC;

    private float sensitivityTimeMoveToInitPosDicLevel;
    private float sensitivityTimeMoveFaQiuDicLevel;
    private float sensitivityTimeMoveToDesPosDicLevel;
    private float sensitivityTimeMoveToDesPosNormal;

    /// <summary>
    /// Arms OnTriggerEnter for one hit; enableTrigger sets it, and a hit, disableTrigger or
    /// ClearPingPong clears it.
    /// </summary>
    private bool flag_canTrigger;
    /// <summary>
    /// Set by a hit so the next moveToHitBall pass swings forward instead of tracking DesPosX.
    /// </summary>
    private bool flag_enterPaddle;
    private float timeToBack;

    public bool flag_IllegalBall;

    public void ClearPingPong()
    {
        // KillAll stops every DOTween tween in the game, not only this paddle's, and CancelInvoke
        // drops a serve still waiting from SetPingPong.
        DOTween.KillAll();
        CancelInvoke("changeFalgSelfFaqiu");

        flag_CanWork = false;
        flag_canTrigger = false;
        flag_enterPaddle = false;
        flag_IllegalBall = false;

        state = EnemyPaddlleState.Null;
    }
    public void SetPingPong()
    {
        if (pingpong == null)
        {
            pingpong = gameCtrl.pingpong;
            pingpongRig = gameCtrl.pingpongRig;
        }
        flag_CanWork = true;
        // When the opponent serves, the serve x is chosen now and the serve starts 1.5 s later;
        // CalculateMove below runs in the current state, which ClearPingPong leaves at Null, so
        // the paddle first recentres.
        if (gameCtrl.enemy_order)
        {
            setDesX();
            Invoke("changeFalgSelfFaqiu", 1.5f);
        }
        else
        {
            state = EnemyPaddlleState.Null;
        }
        CalculateMove();
    }
    
    void changeFalgSelfFaqiu()
    {
        state = EnemyPaddlleState.faqiuMoveX;//发球状态
        CalculateMove();         
    }
    
    void Awake()
    {
        instance = this;
        myTransfrom = transform;
        mainCamTransform = Camera.main.transform;
        
        boxC = myTransfrom.GetComponent<BoxCollider>();

        rotRange.min = new Vector3(0f, 170f, -110f);
        rotRange.max = new Vector3(0f, 190f, 110f);

        targetRot = Vector3.zero;

        // Durations shrink with difficulty: level 0 against opponent 1 gives a 1.47 s return, a
        // 1.3 s serve slide and a 1.66 s move to the ball; level 2 against opponent 5 gives 0.75
        // s, 1.1 s and 0.8 s.
        sensitivityTimeMoveToInitPosDicLevel = 1.5f - GameData.gameLevel * 0.3f - GameData.oppCountry * 0.03f;
        sensitivityTimeMoveFaQiuDicLevel = 1.3f - GameData.gameLevel * 0.1f;
        // Levels 0 and 1 cut 0.6 s per level from the move to the ball, higher levels 0.4 s; the
        // copy kept in the normal field lets setDes restore it after a slowed shot.
        if (GameData.gameLevel <= 1)
        {
            sensitivityTimeMoveToDesPosDicLevel = 1.7f - GameData.gameLevel * 0.6f - GameData.oppCountry * 0.04f;
        }
        else
        {
            sensitivityTimeMoveToDesPosDicLevel = 1.7f - GameData.gameLevel * 0.4f - GameData.oppCountry * 0.02f;
        }
        sensitivityTimeMoveToDesPosNormal = sensitivityTimeMoveToDesPosDicLevel;
        X_Move = 100f;
        fuzhu_a = 0;

        // Sets up DOTween with recycling off and safe mode on, logging only errors.
        DOTween.Init(false, true, LogBehaviour.ErrorsOnly);
    }

	/// <summary>
	/// The other singletons are read in Start because each sets its instance in its own Awake.
	/// </summary>
	void Start () {
		gameCtrl = GameController.instance;
		ballCtrl = BallController.instance;
	}
    public void PauseMove()
    {
        myTransfrom.DOPause();
    }
    public void ResumeMove()
    {
        myTransfrom.DOPlay();
    }
    void CalculateMove()
    {
        switch (state)
        {
            case EnemyPaddlleState.Null:
                //init状态，床底不发力。
                myTransfrom.DOKill();
                // Null tweens world x, not local x, back to 0 in 0.1 s.
                myTransfrom.DOMoveX(0, 0.1f);
                break;
            // A serve is two chained tweens: slide to X_Move, then push to local y 1.5, z 1.8 in
            // 0.3 s; only when the push finishes is the ball put into its enemy serve state and
            // the paddle sent home.
            case EnemyPaddlleState.faqiuMoveX:
                //发球状态
                myTransfrom.DOKill(); //杀死殘留的動畫

                //达到指定位置的力量
                myTransfrom.DOLocalMoveX(X_Move, sensitivityTimeMoveFaQiuDicLevel).OnComplete(delegate ()
                {
                    state = EnemyPaddlleState.faqiuMoveYZ;
                    CalculateMove();
                });

                break;
            case EnemyPaddlleState.faqiuMoveYZ:
                //发球状态
                myTransfrom.DOLocalMove(new Vector3(myTransfrom.position.x, 1.5f, 1.8f), 0.3f).OnComplete(delegate ()
                {
                    ballCtrl.changeStateToFaqiu_Enemy();
 
                    state = EnemyPaddlleState.backToInitPos;//运动完成后回到初始化状态
                    CalculateMove();
                });
                break;
            // The rally is abandoned and the paddle heads home once the ball passes x beyond ±2 or
            // z beyond 4, or drops below y -2.
            case EnemyPaddlleState.moveToHitBall:
                //达到指定位置的力量
                if (pingpong.localPosition.x>2||pingpong.localPosition.x<-2||pingpong.localPosition.z>4|| pingpong.localPosition.y < -2)
                {
                    flag_enterPaddle = false;
                    state = EnemyPaddlleState.backToInitPos;//运动完成后回到初始化状态
                    CalculateMove();
                    break;
                }

                // After a hit the paddle swings to y 1.5, z 1.8 in 0.3 s, then clears the hit flag
                // and returns home.
                if (flag_enterPaddle)
                {
                    myTransfrom.DOLocalMove(new Vector3(myTransfrom.position.x, 1.5f, 1.8f), 0.3f).OnComplete(delegate ()
                    {
                        flag_enterPaddle = false;
                        timeToBack = 0;

                        state = EnemyPaddlleState.backToInitPos;//运动完成后回到初始化状态
                        CalculateMove();
                    });
                    
                }
                else
                {
                    myTransfrom.DOKill(); //杀死殘留的動畫
                    // Without a hit, each call restarts the slide toward the latest DesPosX.
                    myTransfrom.DOLocalMoveX(DesPosX, sensitivityTimeMoveToDesPosDicLevel);
                }
                break;
            case EnemyPaddlleState.backToInitPos:
                //达到指定位置的力量
                myTransfrom.DOKill(); //杀死殘留的動畫
                // Home is local (0, 1.55, 2), the same spot Init_Ball puts the opponent at before
                // a serve.
                myTransfrom.DOLocalMove(new Vector3(0, 1.55f, 2), sensitivityTimeMoveToInitPosDicLevel);
                break;

            default:
                break;
        }
    }
    /// <summary>
    /// Local x from -0.45 to 0.45 maps linearly onto the y and z limits, clamped beyond: x 0 gives
    /// y 180, z 0; x 0.45 gives y 190, z 110; x -0.6 clamps to y 170, z -110. Rotation x stays 0.
    /// </summary>
    void Update () {
		if(!flag_CanWork){
			return;
		}

        targetRot.x = rotRange.min.x;

        //是左右两边的边界百分比换算*拍子朝向边界的角度区间差值
        targetRot.y = rotRange.min.y + (myTransfrom.localPosition.x + 0.45f) * (rotRange.max.y - rotRange.min.y) / 0.9f;
        targetRot.y = Mathf.Clamp(targetRot.y, rotRange.min.y, rotRange.max.y);


        targetRot.z = rotRange.min.z + (myTransfrom.localPosition.x + 0.45f) * (rotRange.max.z - rotRange.min.z) / 0.9f;
        targetRot.z = Mathf.Clamp(targetRot.z, rotRange.min.z, rotRange.max.z);
        
        myTransfrom.eulerAngles = targetRot;
    }
	
	/// <summary>
	/// Random.Range(0,50) yields 0 to 49: values 0 to 20 (21 of 50) serve from x -0.9 to -0.5, 21
	/// to 25 from -0.8 to -0.2, 26 to 30 from 0.2 to 0.8, and 31 to 49 (19 of 50) from 0.5 to 0.9.
	/// </summary>
	void setDesX(){
		fuzhu_a = Random.Range(0,50);
		if(fuzhu_a >= 0 && fuzhu_a <= 20){//40%几率在左侧发球
			X_Move = Random.Range(-0.9f, -0.5f);
		}else if(fuzhu_a > 20 && fuzhu_a <= 30){//20%几率在中间附近发球
			if(fuzhu_a > 20 && fuzhu_a <= 25){
				X_Move = Random.Range(-0.8f, -0.2f);
			}else{
				X_Move = Random.Range(0.2f, 0.8f);
			}
		}else{//40%几率在右侧发球
			X_Move = Random.Range(0.5f, 0.9f);
		}
	}

    /// <summary>
    /// Clamps the target to ±0.85, so 1.2 becomes 0.85, then starts tracking it at once.
    /// </summary>
    public void setDes(float target)
    {
        DesPosX = target;
        DesPosX = Mathf.Clamp(DesPosX, -0.85f, 0.85f);

        // A slowed shot takes 1.7 s; every other shot takes the level's duration from Awake.
        sensitivityTimeMoveToDesPosDicLevel = sensitivityTimeMoveToDesPosNormal;
        // The roll is evaluated first, so a random draw happens at every level even though only
        // level 0 uses it.
        if (MathUtil.isProbalilityTrue(0.3f) && GameData.gameLevel == 0)//30%几率失败
        {
            sensitivityTimeMoveToDesPosDicLevel = 1.7f;
        }

        state = EnemyPaddlleState.moveToHitBall;

        CalculateMove();
    }

    /// <summary>
    /// Any collider counts; a touch is honoured only while armed and not flagged illegal, and it
    /// disarms itself so each armed window gives one force push, after which CalculateMove swings
    /// if the state is moveToHitBall.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        //直接处理球拍
        if (flag_canTrigger && flag_IllegalBall==false)
        {
            ballCtrl.changeStateToAddForce_Enemy();
            flag_enterPaddle = true;
            flag_canTrigger = false;
            CalculateMove();
        }
    }

    /// <summary>
    /// Stops the next collider contact from counting as a hit.
    /// </summary>
    public void disableTrigger()
    {
        flag_canTrigger = false;
    }

    /// <summary>
    /// Lets the next collider contact count as one hit.
    /// </summary>
    public void enableTrigger()
    {
        flag_canTrigger = true;
    }
}
