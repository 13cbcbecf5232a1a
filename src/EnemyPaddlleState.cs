/*
 * Defines five enemy paddle states, with Null as the default value.
 */
using UnityEngine;

public enum EnemyPaddlleState{
	Null,
	faqiuMoveX,
	faqiuMoveYZ,
	moveToHitBall,
	backToInitPos
}
