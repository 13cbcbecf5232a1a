using UnityEngine;

/// <summary>
/// Keeps the ball's shadow under the ball, at the height the scene gives it on the table top.
/// </summary>
public class ShadowFollowBall : MonoBehaviour {

	public static ShadowFollowBall instance;

	private Transform pingpong;

	public bool flag_CanWork;

	private Transform myTransform;

	void Awake(){
		instance = this;
		myTransform = this.transform;
	}

	void Update () {
		if(!flag_CanWork){
			return;
		}
		myTransform.position = new Vector3(pingpong.position.x, myTransform.position.y, pingpong.position.z);
	}

	public void ClearPingPong(){
		flag_CanWork = false;
	}

	public void SetPingPong(){
		// The ball is fetched once. Later calls only resume following.
		if(pingpong == null){
			pingpong = GameController.instance.pingpong;
		}
		flag_CanWork = true;
	}
}
