using UnityEngine;

namespace InfiniteRunner.Game
{
	/// <summary>
	/// The store's characters and power-ups, as parallel arrays that the scene fills.
	/// </summary>
	public class StaticData : MonoBehaviour
	{
		public static StaticData instance;
		public string[] characterTitle, characterDescription;
		public int[] characterCost;
		public GameObject[] characterPrefab;
		public string[] powerUpTitle, powerUpDescription;
		public int[] powerUpCost;
		public GameObject[] powerUpPrefab;
		public int totalPowerUpLevels;

		public int characterCount { get { return characterPrefab.Length; } }

		void Awake()
		{
			instance = this;
		}
	}
}
