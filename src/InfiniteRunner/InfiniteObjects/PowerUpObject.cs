/*
 * Behaviour holding only which of four power-up kinds it is.
 */
using UnityEngine;

namespace InfiniteRunner.InfiniteObjects
{
	public enum PowerUpTypes { CoinMagnet, DoubleCoin, Invincibility, SpeedIncrease }

	public class PowerUpObject : MonoBehaviour
	{
		public PowerUpTypes powerUpType;
	}
}
