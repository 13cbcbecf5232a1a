/*
 * Applies _alpha as the UITexture's opacity each frame and deactivates the object once _alpha is
 * exactly zero.
 */
using UnityEngine;

public class AlphaChange : MonoBehaviour
{
		public float _alpha;
		
		void Awake ()
		{
				_alpha = 1;
		}
		
		void Update ()
		{
				transform.GetComponent<UITexture>().color = new Color(1,1,1,_alpha);
				if(_alpha == 0)
				{
						gameObject.SetActive(false);
				}
				
		}
}
