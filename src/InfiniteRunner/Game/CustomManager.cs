using UnityEngine;

namespace InfiniteRunner.Game
{
	/// <summary>
	/// Sounds, pickup meshes and settings panel that other scripts share, and the coin packs with
	/// their billing and sign-in services.
	/// </summary>
	public class CustomManager : MonoBehaviour
	{
		public static CustomManager me;
		public GameObject pnlSettings;
		public float engineVolume;
		public AudioClip sfxCarEngine, sfxTruckEngine, sfxSiren, sfxHorn;
		public Mesh meshPickupCoinMagnet, meshPickupCoinMultiplier, meshPickupInvulnerability, meshPickupSpeedBoost, meshPickupDiamond;
		/// <summary>
		/// skuPrices[i] is the coins that the pack skus[i] gives.
		/// </summary>
		public string[] skus;
		public int[] skuPrices;
		public bool isBillingReady;

		public static bool isFacebookReady { get { return Facebook.isLoggedIn; } }

		void Awake()
		{
			me = this;
			isBillingReady = Billing.Connect();
		}

		public static int GetSKUPrice(string sku)
		{
			return me.skuPrices[System.Array.IndexOf(me.skus, sku)];
		}

		public static void FacebookLogout()
		{
			Facebook.LogOut();
		}

		public static void Purchase(string sku, System.Action onSuccess, System.Action<string> onFailed)
		{
			if (Billing.Purchase(sku))
			{
				onSuccess();
			}
			else
			{
				onFailed("The purchase of " + sku + " was not paid");
			}
		}
	}
}
