/*
 * A single message popup. `Awake` stores the instance in `me`, `ShowMsg` sets the text and shows
 * it, and OK hides it again.
 */
using UnityEngine;

namespace InfiniteRunner.Game
{
		public class UserMsg : MonoBehaviour
		{
				public UILabel msg;

				public static UserMsg me;

				void Awake ()
				{
						me = this;
				}

				public static void ShowMsg (string msg)
				{
						me.msg.text = msg;
						me.gameObject.SetActive (true);
				}

				public void OnOKClick ()
				{
						AudioManager.instance.PlaySoundEffect (SoundEffects.GUITapSoundEffect);
						me.gameObject.SetActive (false);
				}
		}
}
