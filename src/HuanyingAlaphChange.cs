/*
 * Declares a private renderer and float field, with no behavior.
 */
using UnityEngine;

public class HuanyingAlaphChange : MonoBehaviour {
	
	private Renderer render;
	private float a;

}
