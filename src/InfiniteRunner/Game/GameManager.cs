using UnityEngine;

namespace InfiniteRunner.Game
{
	/// <summary>
	/// Holds the running player, whether a run is on, and the character chosen in the store.
	/// </summary>
	public class GameManager : MonoBehaviour
	{
		public static GameManager instance;
		public GameObject character;
		public bool gameActive;
		public int selectedCharacter;

		void Awake()
		{
			instance = this;
		}

		public bool IsGameActive()
		{
			return gameActive;
		}

		public void SelectCharacter(int index)
		{
			selectedCharacter = index;
		}
	}
}
