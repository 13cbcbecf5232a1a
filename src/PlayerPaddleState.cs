/*
 * Defines three player paddle states, with Reset as the default value.
 */
using UnityEngine;

public enum PlayerPaddleState{
	Reset, 
	Move,
	FickBall
}
