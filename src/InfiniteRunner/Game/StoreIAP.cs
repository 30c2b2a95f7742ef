using UnityEngine;

namespace InfiniteRunner.Game
{
	/// <summary>
	/// The coin-pack list panel.
	/// </summary>
	public class StoreIAP : MonoBehaviour
	{
		public static StoreIAP me;

		void Awake()
		{
			me = this;
		}
	}
}
