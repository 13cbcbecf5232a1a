/*
 * Moves the table-tennis ball through a rally by setting its rigidbody velocity directly at each
 * shot and bounce, using target points, a level-dependent g and fall-time formulas. Before a serve
 * the ball bobs kinematically above the server. A serve or return goes through a changeStateTo
 * method that computes a launch velocity. Each later call to enterPlayerSide or enterEnemySide
 * relaunches it with a bounce velocity built partly from Vx, Vy, Vz and Vx_spin stored by the
 * previous kick, so a kick must come before its bounce. While the ball is in flight, FixedUpdate
 * adds the spin acceleration every physics step. The half last touched and the direction of travel
 * decide fouls and points in JudgeIllegal and AddScore, and reset restores the pre-serve state.
 */
using UnityEngine;

/// <summary>
/// SetVel overwrites the stored vector and returns a copy of it, so the caller gets a fresh Vector3
/// while the field keeps the latest value.
/// </summary>
public struct VelocityCollide
{
		public Vector3 vel;

		public Vector3 SetVel (float x, float y, float z)
		{
				vel.x = x;
				vel.y = y;
				vel.z = z;
				return vel;
		}
}

/// <summary>
/// Same pattern as VelocityCollide; the class keeps one instance for shot targets and one for
/// LookAt points.
/// </summary>
public struct TargetPos
{
		public Vector3 targetPos;
		
		public Vector3 SetTargetPos (float x, float y, float z)
		{
				targetPos.x = x;
				targetPos.y = y;
				targetPos.z = z;
				return targetPos;
		}
}

public class BallController : MonoBehaviour
{
		public   static BallController instance = null;

		/** 球半径 */
		private const float ballRadius = 3.0e-2f;
		/** 桌子的高度 */
		private const float tableTopY = 1.25f;
		/// <summary>
		/// The player's serve first lands at this z, and an enemy serve is rescaled to land at this
		/// z after its first bounce.
		/// </summary>
		private const float Z_player_faqiu = 0;
		/** 最低点的z，在己方球台 */
		private const float Z_player_faqiu_step02 = -0.75f;
		/// <summary>
		/// The enemy's serve first lands at this z, and a player serve is rescaled to land here
		/// after bouncing on the player's half.
		/// </summary>
		private const float Z_enemy_faqiu = 1.2f;
		/** 最低点的z，在对方的球台 **/
		private const float Z_enemy_faqiu_step02 = 2f;

		/// <summary>
		/// StateUp and StateDown make FixedUpdate bob the ball. FaqiuPlayer, FaqiuEnemy,
		/// AddForcePlayer and AddForceEnemy last only for one kick call, which always ends in
		/// DuringMove.
		/// </summary>
		public BallState state;

		private GameController gameCtrl;
		public UIController uiCtrl;
		private AudioController audioCtrl;
		private EnemyController enemyCtrl;
		private PlayerMoveController playerMoveCtrl;

		/// <summary>
		/// Set true by reset and cleared by both serve paths.
		/// </summary>
		public static bool Is_MoveUpDown;
		private Rigidbody rig;
		/// <summary>
		/// Direction of the current flight, set by each kick: forward after a player serve or
		/// return, back after an enemy one. With both false after reset, the enter methods relaunch
		/// nothing and only record the half.
		/// </summary>
		public static bool Move_dir_forward;
		public static bool Move_dir_back;
		/// <summary>
		/// Latches that make JudgeIllegal and AddScore act once per rally; only reset clears them.
		/// </summary>
		public bool flag_IllegalJudge;
		public bool flag_AddScore;
		/// <summary>
		/// Half of the table the ball last touched this rally: each enter method sets one flag and
		/// clears the other, and reset clears both, which the scoring code reads as "never reached
		/// the table".
		/// </summary>
		private bool Desk_CollisionEnter_Enemy;
		private bool Desk_CollisionEnter_Player;
		private float X_angle;
		private Vector3 desFingerMove = Vector3.zero;
		/// <summary>
		/// Random x for enemy shots: an offset added to the ball's x for a serve, an absolute
		/// target x for a return.
		/// </summary>
		private float During_jiqiu_Judge_x;
		/// <summary>
		/// Marks a spun player return, so the bounce on the enemy half continues with Vx_spin
		/// instead of Vx.
		/// </summary>
		private bool flag_playerSpin;
		private float minBase;
		private TrailRenderer trailRender;
		private ParticleSystem _ps;
		/// <summary>
		/// When false, FixedUpdate does nothing; AddScore clears it and reset sets it again.
		/// </summary>
		public bool flag_canWork;

		//最高位置
		private float H_faqiu_hight = 1.5f;
		//敌方最高拍球位置
		private float Z_enemy = 1.1f;
		//己方最高球拍行列位置
		private float Z_player = 0.15f;

		//级数
		private float H_ji_highest = 1.7f;

		private Transform myTransform;
		private Transform playTransform;
		private Transform enemyTransform;

		private Transform DesPointTransform;
		private Transform mainCamTransform;
		/// <summary>
		/// LookAt points keep the ball's own y, so turning the ball never tilts it and
		/// myTransform.forward stays horizontal for the enter methods.
		/// </summary>
		private TargetPos _targetPos;
		private Vector3 targetPos;
		private float reTargetDes;
		private VelocityCollide velocity;
		private TargetPos _lookTarget;
		/// <summary>
		/// Gravity for the current level, set in resteValue; every flight time is derived from it,
		/// and FixedUpdate applies -g through spin.y.
		/// </summary>
		private float g;
		/// <summary>
		/// Kept between calls: a kick stores them and the following bounce reuses them, so nothing
		/// may overwrite them between a kick and its bounce.
		/// </summary>
		private float Vx;
		private float Vy;
		private float Vz;
		/// <summary>
		/// Fall times from the serve apex H_faqiu_hight and from the return apex H_ji_highest down
		/// to a ball resting on the table.
		/// </summary>
		private float t_faqiuHeight;
		private float t_jiqiuHeight;
		/// <summary>
		/// Scratch values of the latest kick: height to cover, time, and x and z distances.
		/// </summary>
		private float h;
		private float t;
		/// <summary>
		/// Acceleration added each physics step during DuringMove: y is -g, x is the sideways pull
		/// of a spin shot and 0 otherwise.
		/// </summary>
		private Vector3 spin = Vector3.zero;
		private float Sx;
		private float Sz;
		/// <summary>
		/// x velocity a spin shot has built up by the time it lands, reused as the x velocity of
		/// its bounce.
		/// </summary>
		private float Vx_spin;
		private float t_Total;
		private Vector3 position = Vector3.zero;

		void Awake ()
		{
				instance = this;
				myTransform = transform;
				playTransform = GameObject.FindWithTag ("Player").transform;
				enemyTransform = GameObject.FindWithTag ("Enemy").transform;					
				rig = myTransform.GetComponent<Rigidbody> ();
				DesPointTransform = GameObject.Find ("DesPoint").transform;
				mainCamTransform = Camera.main.transform;
				trailRender = GetComponent<TrailRenderer> ();
				_ps = GetComponent<ParticleSystem> ();
				// g and the flight times are ready from Awake on; reset itself waits for Start
				// because DisablePaddleTrigger needs the controller references gathered there.
				resteValue ();
		}

		void Start ()
		{
				gameCtrl = GameController.instance;
				uiCtrl = UIController.instance;
				audioCtrl = AudioController.instance;
				enemyCtrl =	EnemyController.instance;
				playerMoveCtrl = PlayerMoveController.instance;
				reset ();
		}

		void Kick ()
		{
				// -0.7 is clamped to -0.2 in AddForce_FaqiuPlayer, so this serve's first bounce
				// lands 0.2 toward -x from the ball.
				changeStateToFaqiuDianji_Player (-0.7f);			
		}

		/** 全部状态重置 */
		public void reset ()
		{
				DisablePaddleTrigger ();
				state = BallState.StateUp;
				// Kinematic, so forces do not act on the rigidbody while FixedUpdate moves the
				// transform to bob the ball.
				rig.isKinematic = true;
				Is_MoveUpDown = true;
				Move_dir_forward = false;
				Move_dir_back = false;
				flag_IllegalJudge = false;
				flag_AddScore = false;
				Desk_CollisionEnter_Enemy = false;
				Desk_CollisionEnter_Player = false;
				X_angle = 0;
				desFingerMove = Vector3.zero;
				During_jiqiu_Judge_x = 0f;
				flag_playerSpin = false;
				DisablePaddleTrigger ();
				// Only the spin shots turn the trail on; it and the particle emission start each
				// rally off.
				trailRender.enabled = false;
				_ps.enableEmission = false;
				flag_canWork = true;
				resteValue ();
				// Level 0 gives -0.6, 1 gives -0.65 and 2 gives -0.7; AddForce_JiqiuEnemy aims
				// between minBase and -minBase, so harder levels aim wider.
				minBase = -0.6f - GameData.gameLevel * 0.05f;	//0, 0.05, 0.1
		}

		void FixedUpdate ()
		{
				// After a point is scored the ball is left alone until reset.
				if (!flag_canWork) {
						return;
				}
				switch (state) {
				case BallState.StateUp:
						// The ball follows the server in x, closing a 3·fixedDeltaTime share of
						// the gap each step (6% at a 0.02 s step), and rises 0.6 units per second.
						// If neither order flag is set it stays where it is.
						if (gameCtrl.player_order) {
								myTransform.localPosition = new Vector3 (Mathf.Lerp (myTransform.localPosition.x, playTransform.localPosition.x, Time.fixedDeltaTime * 3f), 
               								myTransform.localPosition.y + Time.fixedDeltaTime * 0.6f, 
               								myTransform.localPosition.z);
						} else if (gameCtrl.enemy_order) {
								myTransform.localPosition = new Vector3 (Mathf.Lerp (myTransform.localPosition.x, enemyTransform.localPosition.x, Time.fixedDeltaTime * 3f), 
               								myTransform.localPosition.y + Time.fixedDeltaTime * 0.6f, 
               								myTransform.localPosition.z);
						}
						// Bobs between world y 1.37 and 1.56, turning at either bound.
						if (myTransform.position.y >= 1.56f) {
								state = BallState.StateDown;
						}
						break;
				case BallState.StateDown:
						if (gameCtrl.player_order) {
								myTransform.localPosition = new Vector3 (Mathf.Lerp (myTransform.localPosition.x, playTransform.localPosition.x, Time.fixedDeltaTime * 3f), 
               								myTransform.localPosition.y - Time.fixedDeltaTime * 0.6f, 
               								myTransform.localPosition.z);
						} else if (gameCtrl.enemy_order) {
								myTransform.localPosition = new Vector3 (Mathf.Lerp (myTransform.localPosition.x, enemyTransform.localPosition.x, Time.fixedDeltaTime * 3f), 
               								myTransform.localPosition.y - Time.fixedDeltaTime * 0.6f, 
               								myTransform.localPosition.z);
						}
						if (myTransform.position.y <= 1.37f) {
								state = BallState.StateUp;
						}
						break;
				case BallState.DuringMove:
						// Acceleration mode ignores mass; spin.y = -g supplies the level's gravity
						// and spin.x the sideways curve.
						rig.AddForce (spin, ForceMode.Acceleration);
						break;
				default:
						break;
				}
		}

		/** 球进入己方的边界 */
		public void enterPlayerSide ()
		{
				// The aim point, at table height and pushed ahead along the ball's heading, only
				// sets which way the ball faces; in stage01 the new landing z comes from the
				// Z_*_faqiu constants.
				targetPos = _targetPos.SetTargetPos (myTransform.position.x, tableTopY, myTransform.position.z);
				// Forward means the player's serve touched its own half, so it is relaunched
				// across to the enemy. Back means an enemy ball landed, so the player's paddle
				// trigger opens and the ball carries on with the last kick's velocity, or with
				// spin's built-up x velocity.
				if (Move_dir_forward) { 
						KickBallToDes_stage01_Player (targetPos + myTransform.forward * 2, H_faqiu_hight);
				} else if (Move_dir_back) {
						EnablePlayerPaddleTrigger ();
						if (gameCtrl.Enemy_SpinMode_On) {
								KickBallToDes_spin_Enemy (targetPos + myTransform.forward * 2, H_faqiu_hight);
						} else {
								KickBallToDes_stage02_Enemy (targetPos + myTransform.forward * 4, H_faqiu_hight);
						}
				}
				// Records this half as the last one touched, for JudgeIllegal and AddScore.
				Desk_CollisionEnter_Player = true;
				Desk_CollisionEnter_Enemy = false;
		}

		/** 球进入敌方边界 */
		public void enterEnemySide ()
		{
				targetPos = _targetPos.SetTargetPos (myTransform.position.x, tableTopY, myTransform.position.z);
				// Mirror of enterPlayerSide: forward means a player ball landed here, so the enemy
				// trigger opens and the ball continues (curving on if the return had spin). Back
				// means the enemy's serve touched its own half and is relaunched toward the
				// player.
				if (Move_dir_forward) {
						EnableEnemyPaddleTrigger ();
						if (flag_playerSpin) {
								KickBallToDes_spin_Player (targetPos + myTransform.forward * 2, H_faqiu_hight);
						} else {
								KickBallToDes_stage02_Player (targetPos + myTransform.forward * 4, H_faqiu_hight);
						}
				} else if (Move_dir_back) {
						KickBallToDes_stage01_Enemy (targetPos + myTransform.forward * 2, H_faqiu_hight);
				}
				Desk_CollisionEnter_Enemy = true;
				Desk_CollisionEnter_Player = false;
		}

		/** 是否犯规 */
		public void JudgeIllegal ()
		{
				// Untouched table: +z travel marks the player, -z marks the enemy. Last touched
				// the enemy half and moving -z marks the enemy; last touched the player half and
				// moving +z marks the player. Other combinations and zero z velocity set nothing.
				if (!flag_IllegalJudge) {
						// The tie at 10 runs the same tests as any other score.
						if (gameCtrl.playerScore == 10 && gameCtrl.enemyScore == 10) {
								if (!Desk_CollisionEnter_Enemy && !Desk_CollisionEnter_Player) {
										if (rig.velocity.z > 0) {
												gameCtrl.IllegalShot_Enemy = false;
												gameCtrl.IllegalShot_Player = true;
										} else if (rig.velocity.z < 0) {
												gameCtrl.IllegalShot_Player = false;
												gameCtrl.IllegalShot_Enemy = true;
										}
								} else if (Desk_CollisionEnter_Enemy) {
										if (rig.velocity.z < 0) {
												gameCtrl.IllegalShot_Player = false;
												gameCtrl.IllegalShot_Enemy = true;
										}
								} else if (Desk_CollisionEnter_Player) {
										if (rig.velocity.z > 0) {
												gameCtrl.IllegalShot_Enemy = false;
												gameCtrl.IllegalShot_Player = true;
										}
								}
						} else {
								if (!Desk_CollisionEnter_Enemy && !Desk_CollisionEnter_Player) {
										if (rig.velocity.z > 0) {
												gameCtrl.IllegalShot_Enemy = false;
												gameCtrl.IllegalShot_Player = true;
										} else if (rig.velocity.z < 0) {
												gameCtrl.IllegalShot_Player = false;
												gameCtrl.IllegalShot_Enemy = true;
										}
								} else if (Desk_CollisionEnter_Enemy) {
										if (rig.velocity.z < 0) {
												gameCtrl.IllegalShot_Player = false;
												gameCtrl.IllegalShot_Enemy = true;
										}
								} else if (Desk_CollisionEnter_Player) {
										if (rig.velocity.z > 0) {
												gameCtrl.IllegalShot_Enemy = false;
												gameCtrl.IllegalShot_Player = true;
										}
								}
						}
						flag_IllegalJudge = true;
				}
		}

		/** 加score */
		public void AddScore ()
		{
				// A point goes against the half last touched: enemy half gives the player a point
				// with small applause, player half gives the enemy one. With no contact the
				// IllegalShot flags decide, and only JudgeIllegal sets them in this class.
				if (!flag_AddScore) {
						if (gameCtrl.playerScore >= 10 && gameCtrl.enemyScore >= 10) {
								if (!Desk_CollisionEnter_Enemy && !Desk_CollisionEnter_Player) {
										if (gameCtrl.IllegalShot_Player) {
												gameCtrl.addEnemyScore ();
										} else if (gameCtrl.IllegalShot_Enemy) {
												gameCtrl.addPlayerScore ();
												audioCtrl.playWhichClip (AudioName.applauseSmall);
										}
								} else if (Desk_CollisionEnter_Enemy) {
										gameCtrl.addPlayerScore ();
										audioCtrl.playWhichClip (AudioName.applauseSmall);
								} else if (Desk_CollisionEnter_Player) {
										gameCtrl.addEnemyScore ();
								}

						} else {
								if (!Desk_CollisionEnter_Enemy && !Desk_CollisionEnter_Player) {
										if (gameCtrl.IllegalShot_Player) {
												gameCtrl.addEnemyScore ();
										} else if (gameCtrl.IllegalShot_Enemy) {
												gameCtrl.addPlayerScore ();
												audioCtrl.playWhichClip (AudioName.applauseSmall);
										}
								} else if (Desk_CollisionEnter_Enemy) {
										gameCtrl.addPlayerScore ();
										audioCtrl.playWhichClip (AudioName.applauseSmall);
								} else if (Desk_CollisionEnter_Player) {
										gameCtrl.addEnemyScore ();
								}
						}
						// Ends the rally: FixedUpdate stops, the force UI and both sides' spin
						// modes and labels reset, then ClearPingPong runs.
						flag_AddScore = true;
						flag_canWork = false;
						uiCtrl.resetForceScale ();
						gameCtrl.Player_SpinMode_On = false;
						gameCtrl.Enemy_SpinMode_On = false;
						gameCtrl.Player_SpinLabelShow = false;
						gameCtrl.Enemy_SpinLabelShow = false;
						gameCtrl.ClearPingPong ();
				}
		}

		//屏蔽扣球触发
		private void DisablePaddleTrigger ()
		{
				// Only the enter methods reopen a trigger, and only for the side the ball is
				// heading to.
				playerMoveCtrl.disableTrigger ();
				enemyCtrl.disableTrigger ();
		}

		//打开玩家扣球触发
		private void EnablePlayerPaddleTrigger ()
		{
				playerMoveCtrl.enableTrigger ();
		}

		//打开敌方扣球触发
		private void EnableEnemyPaddleTrigger ()
		{
				enemyCtrl.enableTrigger ();
		}

		/** 点击发球 */
		public void changeStateToFaqiuDianji_Player (float value)
		{
				// FaqiuPlayer lasts only for this call; AddForce_FaqiuPlayer ends in DuringMove.
				state = BallState.FaqiuPlayer;
				Is_MoveUpDown = false;
				X_angle = value;
				uiCtrl.increasePlayerForce = true;
				AddForce_FaqiuPlayer (true);
		}

		/** 滑动发球 */
		public void changeStateToFaqiuHuadong_Player (Vector3 des, float value)
		{
				state = BallState.FaqiuPlayer;
				Is_MoveUpDown = false;
				desFingerMove = des;
				X_angle = value;
				uiCtrl.increasePlayerForce = true;
				AddForce_FaqiuPlayer (false);
		}

		/** 玩家发球AddForce */
		private void AddForce_FaqiuPlayer (bool dianJI)
		{
				// From here motion comes from the velocity set below plus the spin acceleration in
				// FixedUpdate.
				rig.isKinematic = false;
				// A tap aims within ±0.2 in x of the ball; a swipe aims at the finger's x and
				// ignores this angle.
				float angle = Mathf.Clamp (X_angle, -0.2f, 0.2f);
				if (dianJI) {
						KickBallFaqiu_Player (new Vector3 (myTransform.position.x + angle, tableTopY, Z_player_faqiu));
				} else {
						KickBallFaqiu_Player (new Vector3 (desFingerMove.x, tableTopY, Z_player_faqiu));
				}
		  
				Move_dir_back = false;
				Move_dir_forward = true;
				GameData.interVibrate ();
				audioCtrl.playWhichClip (AudioName.paddle);
				state = BallState.DuringMove;
		}

		/** 敌方发球 */
		public void changeStateToFaqiu_Enemy ()
		{
				state = BallState.FaqiuEnemy;
				Is_MoveUpDown = false;
				uiCtrl.increaseEnemyForce = true;
				AddForce_FaqiuEnemy ();
		}

		/** 对方发球AddForce */
		private void AddForce_FaqiuEnemy ()
		{
				rig.isKinematic = false;
				// The offset window slides with the ball's x: at -0.9 it is [0, 0.3], at 0 it is
				// [-0.15, 0.15], at 0.9 it is [-0.3, 0].
				During_jiqiu_Judge_x = Random.Range ((myTransform.position.x + 0.9f) * -0.15f / 0.9f, (myTransform.position.x + 0.9f) * -0.15f / 0.9f + 0.3f);
				KickBallFaqiu_Enemy (new Vector3 (myTransform.position.x + During_jiqiu_Judge_x, tableTopY, Z_enemy_faqiu));
				Move_dir_forward = false;
				Move_dir_back = true;

				audioCtrl.playWhichClip (AudioName.paddle);
				state = BallState.DuringMove;
		}

		/** 玩家回球 */
		public void changeStateToAddForce_Player (Vector3 des)
		{
				state = BallState.AddForcePlayer;
				desFingerMove = des;
				uiCtrl.increasePlayerForce = true;
				AddForce_JiqiuPlayer ();
		}

		/** 回球AddForce */
		private void AddForce_JiqiuPlayer ()
		{
				
				// Cleared so a later bounce on the player's half doesn't take the enemy-spin path
				// in enterPlayerSide.
				gameCtrl.Enemy_SpinMode_On = false;
				// The finger point sets both the x and z of the landing spot.
				targetPos = _targetPos.SetTargetPos (desFingerMove.x, tableTopY, desFingerMove.z);
				if (gameCtrl.Player_SpinMode_On) {
						if (!trailRender.enabled) {
								trailRender.enabled = true;
						}
						flag_playerSpin = true;
						KickBallJiqiu_Spin_Player (targetPos, H_ji_highest);
						gameCtrl.playerSpinModeRest ();
				} else {
						if (trailRender.enabled) {
								trailRender.enabled = false;
						}
						// No sideways pull, so FixedUpdate applies gravity only.
						spin.x = 0;
						flag_playerSpin = false;
						KickBallJiqiu_Player (targetPos, H_ji_highest);
				}
				Move_dir_back = false;
				Move_dir_forward = true;
				GameData.interVibrate ();
				audioCtrl.playWhichClip (AudioName.paddle);
				state = BallState.DuringMove;
		}

		/** 敌方回球 */
		public void changeStateToAddForce_Enemy ()
		{
				state = BallState.AddForceEnemy;
				uiCtrl.increaseEnemyForce = true;
				AddForce_JiqiuEnemy ();
		}

		/** 回球AddForce */
		private void AddForce_JiqiuEnemy ()
		{
				// Landing x from MathUtil.RandomNum between minBase and -minBase, e.g. -0.65 and
				// 0.65 on level 1, at depth Z_player.
				During_jiqiu_Judge_x = MathUtil.RandomNum (minBase, -minBase);
				targetPos = _targetPos.SetTargetPos (During_jiqiu_Judge_x, tableTopY, Z_player);				
				Move_dir_forward = false;
				Move_dir_back = true;
				// changeEnemySpinState decides whether this return has spin.
				if (gameCtrl.changeEnemySpinState ()) {
						if (!trailRender.enabled) {
								trailRender.enabled = true;
						}
						KickBallJiqiu_Spin_Enemy (targetPos, H_ji_highest);
				} else {
						if (trailRender.enabled) {
								trailRender.enabled = false;
						}
						spin.x = 0;
						KickBallJiqiu_Enemy (targetPos, H_ji_highest);
				}
				audioCtrl.playWhichClip (AudioName.paddle);
				state = BallState.DuringMove;
		}

		/** reset数据 且 设置其他数据 */
		private void resteValue ()
		{
				// Base values are restored first so the per-level offsets below don't pile up
				// across calls.
				H_ji_highest = 1.7f;
				Z_enemy = 1.1f;
				Z_player = 0.15f;
				// Higher levels use a larger g, so arcs of the same height are flown faster, raise
				// the return apex and move Z_player to smaller z: level 2 gives apex 1.85 and
				// Z_player -0.05.
				switch (GameData.gameLevel) {
				case 0:
						g = 9.3195f;
						H_ji_highest += 0;
						Z_enemy += 0f;
						Z_player -= 0;
						break;
				case 1:
						g = 13.734f;
						H_ji_highest += 0.08f;
						Z_enemy += 0.06f;
						Z_player -= 0.1f;
						break;
				case 2:
						g = 17.658f;
						H_ji_highest += 0.15f;
						Z_enemy += 0.12f;
						Z_player -= 0.2f;
						break;
				default:
						break;
				}
				spin.x = 0;
				spin.y = -g;
				// Fall time from an apex to a ball resting on the table (top plus radius): level 0
				// gives sqrt(2·0.22/9.3195) ≈ 0.217 s here and sqrt(2·0.42/9.3195) ≈ 0.300 s for
				// the 1.7 return apex.
				t_faqiuHeight = Mathf.Sqrt (2 * (H_faqiu_hight - tableTopY - ballRadius) / g);
				t_jiqiuHeight = Mathf.Sqrt (2 * (H_ji_highest - tableTopY - ballRadius) / g);
				h = 0;
				t = 0;
				Sx = 0;
				Sz = 0;
				Vx_spin = 0;
				t_Total = 0;
		}

		//玩家发球踢到桌上
		private void KickBallFaqiu_Player (Vector3 desPos)
		{				
				myTransform.LookAt (_lookTarget.SetTargetPos (desPos.x, myTransform.position.y, desPos.z));
				// Drops the ball from rest in y: it reaches the table top after t = sqrt(2h/g),
				// and Vx, Vz cover the gaps in that time. E.g. level 0, y 1.45: h 0.2, t ≈ 0.207
				// s, so a 0.5 z gap needs Vz ≈ 2.41.
				h = myTransform.position.y - tableTopY;
				t = Mathf.Sqrt (2 * h / g);
				Sx = desPos.x - myTransform.position.x;
				Vx = Sx / t;
				Sz = desPos.z - myTransform.position.z;
				Vz = Sz / t;
				rig.velocity = velocity.SetVel (Vx, 0, Vz);
		}

		//玩家发球踢到对方球拍
		private void KickBallToDes_stage01_Player (Vector3 desPos, float highestY)
		{
				myTransform.LookAt (_lookTarget.SetTargetPos (desPos.x, myTransform.position.y, desPos.z));
				// Slides the aim point along its line from the ball until its z equals
				// Z_enemy_faqiu: ball z 0 and aim z 2 give a factor 0.6 and landing z 1.2.
				reTargetDes = (Z_enemy_faqiu - myTransform.position.z) / (desPos.z - myTransform.position.z);
				desPos = myTransform.position + reTargetDes * (desPos - myTransform.position);
				Sz = desPos.z - myTransform.position.z;
				// Symmetric hop: Vy = g·t_faqiuHeight reaches the serve apex in t_faqiuHeight and
				// falls back in the same time, so Vz spreads the distance over twice that; Vx
				// stays from the serve kick.
				Vz = Sz / (2 * t_faqiuHeight);
				Vy = g * t_faqiuHeight;
				rig.velocity = velocity.SetVel (Vx, Vy, Vz);
				// Straight-line x where the ball crosses z = 2: x 0.1, Vx 0.5, z 0, Vz 2 gives
				// 0.6.
				enemyCtrl.setDes (myTransform.position.x + Vx * (2 - myTransform.position.z) / Vz);
		}

		//玩家发球踢到2边
		private void KickBallToDes_stage02_Player (Vector3 desPos, float highestY)
		{
				myTransform.LookAt (_lookTarget.SetTargetPos (desPos.x, myTransform.position.y, desPos.z));
				// After a plain return, Vy still holds g·t_faqiuHeight from the last stage01 call,
				// since return kicks never set Vy.
				rig.velocity = velocity.SetVel (Vx, Vy, Vz);
		}

		//玩家回球踢到对方球拍
		private void KickBallJiqiu_Player (Vector3 desPos, float highestY)
		{
				myTransform.LookAt (_lookTarget.SetTargetPos (desPos.x, myTransform.position.y, desPos.z));
				// Below the return apex the ball rises for t = sqrt(2h/g), then falls
				// t_jiqiuHeight, and Vx, Vz spread the distance over both; at or above it, it
				// drops from rest. E.g. level 0, y 1.3: t ≈ 0.293 s, total ≈ 0.593 s, launch Vy ≈
				// 2.73, and a 1.0 z gap gives Vz ≈ 1.69.
				h = highestY - myTransform.position.y;
				if (h > 0) {
						t = Mathf.Sqrt (2 * h / g);
						Sx = desPos.x - myTransform.position.x;
						Sz = desPos.z - myTransform.position.z;
						Vx = Sx / (t + t_jiqiuHeight);
						Vz = Sz / (t + t_jiqiuHeight);
						rig.velocity = velocity.SetVel (Vx, g * t, Vz);
				} else {
						t = Mathf.Sqrt (2 * (myTransform.position.y - tableTopY) / g);
						Sx = desPos.x - myTransform.position.x;
						Sz = desPos.z - myTransform.position.z;
						Vx = Sx / t;
						Vz = Sz / t;
						rig.velocity = velocity.SetVel (Vx, 0, Vz);
				}
				// Time to reach the enemy's plane at z = 2; the enemy gets the straight-line x
				// there.
				t_Total = (2 - myTransform.position.z) / Vz;
				enemyCtrl.setDes (myTransform.position.x + Vx * t_Total);
		}

		//玩家回球带旋转
		private void KickBallJiqiu_Spin_Player (Vector3 desPos, float highestY)
		{
				h = highestY - myTransform.position.y;
				if (h > 0) {
						t = Mathf.Sqrt (2 * h / g);
						Sx = desPos.x - myTransform.position.x;
						Vx = Sx / (t + t_jiqiuHeight);
						// The ball starts with no x velocity and reaches the target x only through
						// spin.x, chosen so spin.x·T²/2 = Sx. Its size stays within 1 to 4.5: with
						// T 0.6, Sx 0.3 gives 1.67, but Sx 0.1 gives 0.56, raised to 1, so the
						// drift is 0.18; Sx 0 curves toward +x.
						spin.x = 2 * Sx / Mathf.Pow (t + t_jiqiuHeight, 2);
						if (spin.x >= 0) {
								spin.x = Mathf.Clamp (spin.x, 1.0f, 4.5f);
						} else {
								spin.x = Mathf.Clamp (spin.x, -4.5f, -1.0f);
						}
						// Sideways speed at landing, handed to KickBallToDes_spin_Player for the
						// bounce.
						Vx_spin = spin.x * (t + t_jiqiuHeight);
						Sz = desPos.z - myTransform.position.z;
						Vz = Sz / (t + t_jiqiuHeight);
						rig.velocity = velocity.SetVel (0, g * t, Vz);
				} else {
						t = Mathf.Sqrt (3 * (myTransform.position.y - tableTopY) / g);
						Sx = desPos.x - myTransform.position.x;					
						spin.x = 2 * Sx / Mathf.Pow (t, 2);
						if (spin.x >= 0) {
								spin.x = Mathf.Clamp (spin.x, 1.0f, 4.5f);
						} else {
								spin.x = Mathf.Clamp (spin.x, -4.5f, -1.0f);
						}
						Vx_spin = spin.x * (t);
						Sz = desPos.z - myTransform.position.z;
						Vz = Sz / t;
						rig.velocity = velocity.SetVel (0, 0, Vz);
				}
				myTransform.LookAt (_lookTarget.SetTargetPos (Vx, myTransform.position.y, Vz));
				t_Total = (2 - myTransform.position.z) / Vz;
				// With zero starting x velocity the enemy target comes from the drift alone:
				// spin.x 2 over 0.8 s gives +0.64.
				enemyCtrl.setDes (myTransform.position.x + spin.x * t_Total * t_Total / 2);
		}

		//玩家回球带旋转击到对方球拍
		private void KickBallToDes_spin_Player (Vector3 desPos, float highestY)
		{
				myTransform.LookAt (_lookTarget.SetTargetPos (desPos.x, myTransform.position.y, desPos.z));
				// Bounce keeps curving: x starts at the spin-built speed, y rises to the serve
				// apex, Vz is kept, and spin.x stays active in FixedUpdate.
				rig.velocity = velocity.SetVel (Vx_spin, g * t_faqiuHeight, Vz);
		}

		//对方发球到玩家桌上
		private void KickBallFaqiu_Enemy (Vector3 desPos)
		{				
				myTransform.LookAt (_lookTarget.SetTargetPos (desPos.x, myTransform.position.y, desPos.z));
				// Same drop-from-rest serve as KickBallFaqiu_Player, aimed at the enemy's own
				// half.
				h = myTransform.position.y - tableTopY;
				t = Mathf.Sqrt (2 * h / g);
				Sx = desPos.x - myTransform.position.x;
				Vx = Sx / t;
				Sz = desPos.z - myTransform.position.z;
				Vz = Sz / t;
				rig.velocity = velocity.SetVel (Vx, 0, Vz);
		}

		//对方发球踢到对方球拍
		private void KickBallToDes_stage01_Enemy (Vector3 desPos, float highestY)
		{
				myTransform.LookAt (_lookTarget.SetTargetPos (desPos.x, myTransform.position.y, desPos.z));
				// Lands the relaunched serve at z = Z_player_faqiu; unlike the player version no
				// paddle is sent a target.
				reTargetDes = (Z_player_faqiu - myTransform.position.z) / (desPos.z - myTransform.position.z);
				desPos = myTransform.position + reTargetDes * (desPos - myTransform.position);
				Sz = desPos.z - myTransform.position.z;
				Vz = Sz / (2 * t_faqiuHeight);
				Vy = g * t_faqiuHeight;
				rig.velocity = velocity.SetVel (Vx, Vy, Vz);
		}

		//对方发球踢到2边
		private void KickBallToDes_stage02_Enemy (Vector3 desPos, float highestY)
		{				
				myTransform.LookAt (_lookTarget.SetTargetPos (desPos.x, myTransform.position.y, desPos.z));
				// Continues with the stored Vx, Vy and Vz, as KickBallToDes_stage02_Player does.
				rig.velocity = velocity.SetVel (Vx, Vy, Vz);
		}

		//对方回球
		private void KickBallJiqiu_Enemy (Vector3 desPos, float highestY)
		{
				myTransform.LookAt (_lookTarget.SetTargetPos (desPos.x, myTransform.position.y, desPos.z));
				// Same arc as KickBallJiqiu_Player, without sending a target to any paddle.
				h = highestY - myTransform.position.y;
				if (h > 0) {
						t = Mathf.Sqrt (2 * h / g);
						Sx = desPos.x - myTransform.position.x;
						Sz = desPos.z - myTransform.position.z;
						Vx = Sx / (t + t_jiqiuHeight);
						Vz = Sz / (t + t_jiqiuHeight);
						rig.velocity = velocity.SetVel (Vx, g * t, Vz);
				} else {
						t = Mathf.Sqrt (2 * (myTransform.position.y - tableTopY) / g);
						Sx = desPos.x - myTransform.position.x;
						Sz = desPos.z - myTransform.position.z;
						Vx = Sx / t;
						Vz = Sz / t;
						rig.velocity = velocity.SetVel (Vx, 0, Vz);
				}
		}

		//对方回球带旋转
		private void KickBallJiqiu_Spin_Enemy (Vector3 desPos, float highestY)
		{
				h = highestY - myTransform.position.y;
				if (h > 0) {
						t = Mathf.Sqrt (2 * h / g);
						Sx = desPos.x - myTransform.position.x;
						Vx = Sx / (t + t_jiqiuHeight);
						t_Total = t + t_jiqiuHeight;
						// The ball launches with the plain Vx while spin.x pulls the other way at
						// -2·Vx/T; unclamped, the drift Vx·T + spin.x·T²/2 sums to zero and
						// landing x velocity is -Vx. The size is then forced into 2.5–4.5,
						// Mathf.Sign giving +1 for zero: Vx 0.5, T 0.6 gives -1.67, raised to
						// -2.5.
						spin.x = -(Vx / (t_Total / 2));
						float spinSize = Mathf.Abs (spin.x);
						if (spinSize <= 2.5f) {
								spin.x = Mathf.Sign (spin.x) * 2.5f;
						}
						if (spinSize >= 4.5f) {
								spin.x = Mathf.Sign (spin.x) * 4.5f;
						}
						// With that example, Vx_spin = 0.5 - 2.5·0.6 = -1.0, the x velocity reused
						// by KickBallToDes_spin_Enemy at the bounce.
						Vx_spin = Vx + spin.x * t_Total;
						Sz = desPos.z - myTransform.position.z;
						Vz = Sz / (t + t_jiqiuHeight);
						rig.velocity = velocity.SetVel (Vx, g * t, Vz);
				} else {
						t = Mathf.Sqrt (2 * (myTransform.position.y - tableTopY) / g);
						Sx = desPos.x - myTransform.position.x;
						Vx = Sx / t;
						t_Total = t;
						spin.x = -(Vx / (t_Total / 2));
						float spinSize = Mathf.Abs (spin.x);
						if (spinSize <= 2.5f) {
								spin.x = Mathf.Sign (spin.x) * 2.5f;
						}
						if (spinSize >= 4.5f) {
								spin.x = Mathf.Sign (spin.x) * 4.5f;
						}
						Vx_spin = Vx + spin.x * t_Total;
						Sz = desPos.z - myTransform.position.z;
						Vz = Sz / t;
						rig.velocity = velocity.SetVel (Vx, 0, Vz);
				}
				myTransform.LookAt (_lookTarget.SetTargetPos (Vx, myTransform.position.y, Vz));
		}
		
		//对方回球带旋转到玩家球拍
		private void KickBallToDes_spin_Enemy (Vector3 desPos, float highestY)
		{
				myTransform.LookAt (_lookTarget.SetTargetPos (desPos.x, myTransform.position.y, desPos.z));
				// Bounce after an enemy spin shot: spin-built x speed, the serve-apex Vy and the
				// stored Vz, with spin.x still acting.
				rig.velocity = velocity.SetVel (Vx_spin, g * t_faqiuHeight, Vz);
		}
}
