using UnityEngine;

namespace InfiniteRunner.Game
{
	public enum SoundEffects { GUITapSoundEffect }

	public class AudioManager : MonoBehaviour
	{
		public static AudioManager instance;
		/// <summary>
		/// One clip for each of SoundEffects, in its order.
		/// </summary>
		public AudioClip[] soundEffects;

		void Awake()
		{
			instance = this;
		}

		public void PlaySoundEffect(SoundEffects effect)
		{
			GetComponent<AudioSource>().PlayOneShot(soundEffects[(int)effect]);
		}
	}
}
