/*
 * Keeps a shadow under the game's character while the game is active. Each frame it finds the
 * ground with downward raycasts, drops the shadow onto that ground below the character, and
 * shrinks and fades the shadow as the character rises above it.
 */
using UnityEngine;

namespace InfiniteRunner.Game
{
	public class PlayerShadow : MonoBehaviour
	{
		public LayerMask mask;
		public GameObject shadow;

		private void Update()
		{
			if (GameManager.instance.IsGameActive())
			{
				GameObject player = GameManager.instance.character;
				Vector3 playerPosition = player.transform.position;

				RaycastHit leftHit;
                // Each ray starts 1 unit above this object's last position and half a unit to
                // either side along z, so a gap under one side can still find ground.
                bool hasHitLeft = Physics.Raycast(transform.position + new Vector3(0f, 1f, -0.5f), -Vector2.up, out leftHit, 1000, mask.value);
				RaycastHit rightHit;
				bool hasHitRight = Physics.Raycast(transform.position + new Vector3(0f, 1f, 0.5f), -Vector2.up, out rightHit, 1000, mask.value);
				// The left hit wins when it struck something, otherwise the right hit is used.
				RaycastHit hit = leftHit.transform != null ? leftHit : rightHit;

				if ((hasHitLeft || hasHitRight) && hit.transform != null)
				{
					shadow.SetActive(true);

					gameObject.transform.position = new Vector3(playerPosition.x, hit.point.y + 0.05f, playerPosition.z);

					// Vector2 conversion drops z, so this is the x/y gap, normalised to 0..1 over
					// 1.5 units; a character 0.75 above the ground gives 0.5, so scale 0.875 and
					// alpha 0.5.
					float distance = Mathf.Clamp(Vector2.Distance(gameObject.transform.position, playerPosition), 0f, 1.5f) / 1.5f;

					float scale = Mathf.Lerp(1f, 0.75f, distance);
					Color newColor = new Color(1f, 1f, 1f, Mathf.Lerp(1f, 0f, distance));
					shadow.transform.localScale = new Vector3(scale, scale, scale);
					shadow.GetComponent<Renderer>().material.SetColor("_Color", newColor);
				}
				else
				{
					shadow.SetActive(false);	
				}

			}
		}
	}
}
