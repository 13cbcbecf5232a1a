using UnityEngine;

/// <summary>
/// The player's counterpart of EnemyController. It serves the ball by a tap or a swipe and returns
/// a ball that enters the paddle towards DesPoint, whose x follows the finger across the
/// opponent's half.
/// </summary>
public class PlayerMoveController : MonoBehaviour
{
		public static PlayerMoveController instance;

		public bool flag_CanWork;

		private Transform myTransform;
		private Transform desPointTransform;

		private GameController gameCtrl;
		private UIController uiCtrl;
		private BallController ballCtrl;

		private PaddlePosTurn rotRange;
		private Vector3 targetRot;

		private bool flag_canTrigger;
		private bool flag_fingerMoved;

		void Awake ()
		{
				instance = this;
				myTransform = transform;
				desPointTransform = GameObject.Find ("DesPoint").transform;

				// The opponent's swing turned round to the angle GameController gives this paddle,
				// Euler (350, 180, 180).
				rotRange.min = new Vector3 (350f, 170f, 70f);
				rotRange.max = new Vector3 (350f, 190f, 290f);

				targetRot = Vector3.zero;
		}

		void Start ()
		{
				gameCtrl = GameController.instance;
				uiCtrl = UIController.instance;
		}

		public void SetPingPong ()
		{
				// The ball is fetched once. Later calls only resume work.
				if (ballCtrl == null) {
						ballCtrl = gameCtrl.pingpong.GetComponent<BallController> ();
				}
				flag_CanWork = true;
		}

		public void ClearPingPong ()
		{
				flag_CanWork = false;
				flag_canTrigger = false;
		}

		void Update ()
		{
				if (!flag_CanWork) {
						return;
				}

				// Yaw and roll follow local x over [-0.45, 0.45], as on the opponent's paddle.
				targetRot.x = rotRange.min.x;
				targetRot.y = rotRange.min.y + (myTransform.localPosition.x + 0.45f) * (rotRange.max.y - rotRange.min.y) / 0.9f;
				targetRot.y = Mathf.Clamp (targetRot.y, rotRange.min.y, rotRange.max.y);
				targetRot.z = rotRange.min.z + (myTransform.localPosition.x + 0.45f) * (rotRange.max.z - rotRange.min.z) / 0.9f;
				targetRot.z = Mathf.Clamp (targetRot.z, rotRange.min.z, rotRange.max.z);
				myTransform.eulerAngles = targetRot;

				if (Input.touchCount == 0) {
						return;
				}
				Touch touch = Input.GetTouch (0);

				// The screen's width spans the opponent's half, from edge to edge at ±0.76.
				float fingerX = touch.position.x / Screen.width;
				desPointTransform.position = new Vector3 ((fingerX * 2 - 1) * 0.76f, desPointTransform.position.y, desPointTransform.position.z);

				if (touch.phase == TouchPhase.Began) {
						flag_fingerMoved = false;
				} else if (touch.phase == TouchPhase.Moved) {
						flag_fingerMoved = true;
				} else if (touch.phase == TouchPhase.Ended) {
						// A serve only while the ball bobs on the player's turn and no warning shows.
						if (gameCtrl.player_order && BallController.Is_MoveUpDown && !uiCtrl.flagShowWarning) {
								// From the screen's middle, the serve turns by up to ±0.2 to that side.
								if (flag_fingerMoved) {
										ballCtrl.changeStateToFaqiuHuadong_Player (desPointTransform.position, fingerX - 0.5f);
								} else {
										ballCtrl.changeStateToFaqiuDianji_Player (fingerX - 0.5f);
								}
						}
				}
		}

		/// <summary>
		/// Each enableTrigger allows a single return.
		/// </summary>
		void OnTriggerEnter (Collider other)
		{
				if (flag_canTrigger) {
						flag_canTrigger = false;
						ballCtrl.changeStateToAddForce_Player (desPointTransform.position);
				}
		}

		public void disableTrigger ()
		{
				flag_canTrigger = false;
		}

		public void enableTrigger ()
		{
				flag_canTrigger = true;
		}
}
