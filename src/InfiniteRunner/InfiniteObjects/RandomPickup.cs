/*
 * Turns a pickup into either a random power-up or a diamond coin when it starts. The object must
 * carry a CoinObject, a PowerUpObject and a MeshFilter; the chosen component is enabled, the other
 * is destroyed, and the mesh comes from CustomManager.
 */
using UnityEngine;
using InfiniteRunner.Game;

namespace InfiniteRunner.InfiniteObjects
{
    public class RandomPickup : MonoBehaviour
    {
        // Start is called before the first frame update
        void Start()
        {
            CoinObject coin = GetComponent<CoinObject>();
			PowerUpObject power = GetComponent<PowerUpObject>();

            // The range 0 to 4.5 is cut into four bands of width 1, one per power-up, and a final
            // half-unit band for the diamond, so each power-up has about 22% chance and the
            // diamond about 11%.
            float randomIndex = Random.Range(0f, 4.5f), value = 1f;
			MeshFilter filter = GetComponent<MeshFilter>();

            if (randomIndex < value)
            {
                power.powerUpType = PowerUpTypes.CoinMagnet;                
				filter.mesh = CustomManager.me.meshPickupCoinMagnet;

                power.enabled = true;
                Destroy(coin);
            }

            else if (randomIndex < ++value)
            {
                power.powerUpType = PowerUpTypes.DoubleCoin;
				filter.mesh = CustomManager.me.meshPickupCoinMultiplier;

                power.enabled = true;
                Destroy(coin);
            }

            else if (randomIndex < ++value)
            {
                power.powerUpType = PowerUpTypes.Invincibility;
				filter.mesh = CustomManager.me.meshPickupInvulnerability;

                power.enabled = true;
                Destroy(coin);
            }

            else if (randomIndex < ++value)
            {
                power.powerUpType = PowerUpTypes.SpeedIncrease;
				filter.mesh = CustomManager.me.meshPickupSpeedBoost;

                power.enabled = true;
                Destroy(coin);
            }

            else
            {
				filter.mesh = CustomManager.me.meshPickupDiamond;

                coin.enabled = true;
                Destroy(power);
            }

        }
    }
}
