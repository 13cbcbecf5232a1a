using UnityEngine;

/// <summary>
/// Two values that name index_01 and index_02.
/// </summary>
public enum Index{
	index_01,
	index_02
}
