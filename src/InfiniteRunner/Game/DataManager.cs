using UnityEngine;

namespace InfiniteRunner.Game
{
	/// <summary>
	/// The player's settings, kept in PlayerPrefs.
	/// </summary>
	public static class DataManager
	{
		public static bool GetMusic()
		{
			return PlayerPrefs.GetInt("Music", 1) == 1;
		}

		public static void SetMusic(bool on)
		{
			PlayerPrefs.SetInt("Music", on ? 1 : 0);
		}
	}
}
