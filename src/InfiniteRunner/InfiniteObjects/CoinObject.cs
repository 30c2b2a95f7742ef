/*
 * Empty behaviour; the scene adds it disabled to every pickup.
 */
using UnityEngine;

namespace InfiniteRunner.InfiniteObjects
{
	public class CoinObject : MonoBehaviour { }
}
