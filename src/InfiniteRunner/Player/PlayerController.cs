/*
 * Behaviour that only stores itself in a static field on Awake.
 */
using UnityEngine;

namespace InfiniteRunner.Player
{
	public class PlayerController : MonoBehaviour
	{
		public static PlayerController instance;

		void Awake()
		{
			instance = this;
		}
	}
}
