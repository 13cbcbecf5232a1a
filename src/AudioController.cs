/*
 * Plays five named sound effects on request, but only while GameData.soundOn is set. Awake
 * publishes the component as the static instance and caches the AudioSource of each child object,
 * so other scripts call playWhichClip through instance. A clip that is still playing is not
 * restarted, so a quick run of requests for one clip gives a single playback.
 */
using UnityEngine;

public class AudioController : MonoBehaviour
{
		public static AudioController instance;

		private AudioSource paddle;
		private AudioSource table;
		private AudioSource applauseBig;
		private AudioSource boo;
		private AudioSource applauseSmall;
	
		void Awake ()
		{
				instance = this;
				// FindChild gives null for a missing name and the GetComponent call then throws,
				// so all five children must exist under these exact names.
				paddle = transform.FindChild ("ball_paddle").GetComponent<AudioSource> ();
				table = transform.FindChild ("ball_table").GetComponent<AudioSource> ();
				applauseBig = transform.FindChild ("big_applause").GetComponent<AudioSource> ();
				boo = transform.FindChild ("boo").GetComponent<AudioSource> ();
				applauseSmall = transform.FindChild ("small_applause").GetComponent<AudioSource> ();
		}

		public void playWhichClip (AudioName name)
		{
				if (GameData.soundOn) {
						switch (name) {
						case AudioName.paddle:
								if (!paddle.isPlaying) {
										paddle.Play ();		
								}
								break;
						case AudioName.table:
								if (!table.isPlaying) {
										table.Play ();
								}
								break;
						case AudioName.applauseBig:
								if (!applauseBig.isPlaying) {
										applauseBig.Play ();
								}
								break;
						case AudioName.boo:
								if (!boo.isPlaying) {
										boo.Play ();
								}
								break;
						case AudioName.applauseSmall:
								if (!applauseSmall.isPlaying) {
										applauseSmall.Play ();
								}
								break;
						default:
								break;
						
						}
				}
		}


}
