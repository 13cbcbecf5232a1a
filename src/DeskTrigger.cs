using UnityEngine;

/// <summary>
/// On the two table halves and on the floor. A ball that enters a half bounces there, index_01
/// being the player's half and index_02 the opponent's; a ball down on the floor ends the rally.
/// </summary>
public class DeskTrigger : MonoBehaviour {

	public Index index;

	public bool isFloor;

	void OnTriggerEnter(Collider other){
		BallController ball = other.GetComponent<BallController>();
		if(ball == null){
			return;
		}

		if(isFloor){
			ball.JudgeIllegal();
			ball.AddScore();
		}else{
			AudioController.instance.playWhichClip(AudioName.table);
			if(index == Index.index_01){
				ball.enterPlayerSide();
			}else{
				ball.enterEnemySide();
			}
		}
	}
}
