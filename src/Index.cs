using UnityEngine;

/// <summary>
/// Names a table half for DeskTrigger: index_01 the player's, index_02 the opponent's.
/// </summary>
public enum Index{
	index_01,
	index_02
}
