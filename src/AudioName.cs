/*
 * Defines five named sound values, from paddle to applauseSmall.
 */
using UnityEngine;



public enum AudioName {
	paddle,
	table,
	applauseBig,
	boo,
	applauseSmall
}
