/*
 * Deactivates the GameObject carrying this component whenever hide is called.
 */
using UnityEngine;
using DG.Tweening;

public class UI_hideSelf : MonoBehaviour {

	public void hide () {
		// Its children also become inactive in the hierarchy.
		gameObject.SetActive(false);
	}
}
