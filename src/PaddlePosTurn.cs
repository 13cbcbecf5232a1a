using UnityEngine;

/// <summary>
/// A paddle's rotation bounds in Euler angles: min at the left edge of its swing, max at the right.
/// </summary>
public struct PaddlePosTurn {
	public Vector3 min;
	public Vector3 max;
}
