using UnityEngine;

/// <summary>
/// While a finger is down, the player's paddle x follows the finger's x across the table, within
/// the ±0.85 that the opponent's paddle keeps to. Only the pause panel stops it.
/// </summary>
public class PlayerPosChangeController : MonoBehaviour {

	public static PlayerPosChangeController instance;

	public bool flag_CanWork;

	private Transform myTransform;

	void Awake(){
		instance = this;
		myTransform = transform;
	}

	void Start(){
		flag_CanWork = true;
	}

	void Update () {
		if(!flag_CanWork || Input.touchCount == 0){
			return;
		}

		// The screen's width spans the paddle's whole range.
		float x = (Input.GetTouch(0).position.x / Screen.width * 2 - 1) * 0.85f;
		myTransform.localPosition = new Vector3(Mathf.Clamp(x, -0.85f, 0.85f), myTransform.localPosition.y, myTransform.localPosition.z);
	}
}
