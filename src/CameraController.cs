/*
 * Slides the camera sideways after the ball once SetPingPong has cached the ball and set
 * flag_CanWork; ClearPingPong stops it between rallies.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {
	
	public static CameraController instance;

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

		if(GameData.followCameraOn){
			// Ball x is clamped to ±0.25 (0.4 targets 0.25) and approached by a lerp of
			// deltaTime*3, with y and z fixed at the reset view.
			if(Mathf.Abs(pingpong.localPosition.x) <= 0.25f){
				myTransform.localPosition = new Vector3(Mathf.Lerp(myTransform.localPosition.x,pingpong.localPosition.x,Time.deltaTime*3),2.65f,-2.55f);
			}else if(pingpong.localPosition.x > 0.25f){
				myTransform.localPosition = new Vector3(Mathf.Lerp(myTransform.localPosition.x,0.25f,Time.deltaTime*3),2.65f,-2.55f);
			}else{
				myTransform.localPosition = new Vector3(Mathf.Lerp(myTransform.localPosition.x,-0.25f,Time.deltaTime*3),2.65f,-2.55f);
			}

		}
	}

	public void ClearPingPong(){
		flag_CanWork = false;
	}

	public void SetPingPong(){

		if(pingpong == null){
			pingpong = GameController.instance.pingpong;
		}
		flag_CanWork = true;
	}
}
