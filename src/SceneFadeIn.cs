/*
 * Draws a full-screen texture on top of the GUI and fades it out by a fixed alpha step each frame,
 * then deactivates itself. Awake loads the texture, starts a fade with step 0.04 (about 25 frames)
 * and keeps the object across scene loads; reset restarts a fade with a new step.
 */
using UnityEngine;
using DG.Tweening;

public class SceneFadeIn : MonoBehaviour
{
		public static SceneFadeIn instance;

		private Texture fadeIn;
		private float alpha;
		private Rect rect;
		private float decreaseValue;
		private bool flag_canWork;

		void Awake ()
		{
				instance = this;
				fadeIn = Resources.Load ("Public/90", typeof(Texture))as Texture;
				reset (0.04f);
				DontDestroyOnLoad (gameObject);
		}

		public void reset (float newValue)
		{
				gameObject.SetActive (true);
				flag_canWork = true;
				decreaseValue = newValue;
				alpha = 1;
				rect = new Rect (0f, 0f, Screen.width, Screen.height);
		}

		void OnGUI ()
		{
				if (!flag_canWork) {
						return;
				}
				GUI.depth = 0;
				// GUI.color scales the colour as well as the alpha, so the texture darkens while
				// it fades.
				GUI.color = new Color (alpha, alpha, alpha, alpha);
				GUI.DrawTexture (rect, fadeIn);
		}

		void Update ()
		{
				if (!flag_canWork) {
						return;
				}
				alpha -= decreaseValue;
				if (alpha < 0) {
						flag_canWork = false;
						disableSelf ();
				}			
		}

		void disableSelf ()
		{
				gameObject.SetActive (false);
		}
}
