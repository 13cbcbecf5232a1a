/*
 * Defines seven ball states, from StateUp through DuringMove.
 */
using UnityEngine;


public enum BallState{
	StateUp,
	StateDown,
	FaqiuPlayer,
	FaqiuEnemy,
	AddForcePlayer,
	AddForceEnemy,
	DuringMove
}
