/*
 * Draws one store slot for either a character or a power-up. Both `Show` methods activate the slot
 * and set its texts. They show the cost and coin only for a positive cost, and show the icon only
 * when the atlas has that sprite. They highlight the background when the slot's index matches
 * `GUIManager.storeItemIndex`. `isCharacter` records which kind was drawn so that `OnClick` routes
 * to `Store.SelectCharacter` or `Store.SelectPowerup`.
 */
using InfiniteRunner;
using UnityEngine;

namespace InfiniteRunner.Game
{
	public class StoreItem : MonoBehaviour
	{
		public int index;
		public UISprite background;
		public UILabel title, description, cost;
        public UISprite coin, icon;
		/// <summary>
		/// Set by whichever `Show` method ran last; it decides the `OnClick` branch.
		/// </summary>
		public bool isCharacter;
		public UIButtonColor button;

		public void ShowCharacter(int index, string title, string description, int cost, string sprite)
		{
            gameObject.SetActive(true);
			this.index = index;
			this.title.text = title;
			this.description.text = description;
            this.cost.text = cost.ToString();
            // A cost of 0 hides both the cost label and the coin icon, leaving no price shown for
            // free items.
            if (cost > 0) this.cost.gameObject.SetActive(true); else this.cost.gameObject.SetActive(false);
            if (cost > 0) coin.gameObject.SetActive(true); else coin.gameObject.SetActive(false);
			
            // Set the sprite
            // If the atlas has no such sprite, the icon is hidden so the slot does not keep the
            // previous item's picture.
            if (icon.atlas.GetSprite(sprite) != null)
            {
                icon.spriteName = sprite;
                icon.gameObject.SetActive(true);
            }
            else
            {
                Debug.Log("StoreItem: no sprite for "+sprite);
                icon.gameObject.SetActive(false);
            }

            isCharacter = true;

			// Only the slot whose index equals the stored selection gets the highlight colour; the
			// rest revert to the default, which clears an old highlight.
			if (GUIManager.instance.storeItemIndex == index)
			{
				background.color = Store.me.itemHighlightColour;
			}
            else
            {
                background.color = Store.me.itemDefaultColour;
            }

			// The button's hover and default colours copy the background, so hovering does not
			// repaint the slot over the highlight.
			button.hover = background.color;
			button.defaultColor = background.color;
		}

        public void ShowPowerUp(int index, string title, string description, int cost, int levels, string sprite)
        {
        	gameObject.SetActive(true);
			this.index = index;

			this.title.text = title;
			this.description.text = description;
            this.cost.text = cost.ToString();
            if (cost > 0) this.cost.gameObject.SetActive(true); else this.cost.gameObject.SetActive(false);
            if (cost > 0) coin.gameObject.SetActive(true); else coin.gameObject.SetActive(false);

            // Set the sprite
            if (icon.atlas.GetSprite(sprite) != null)
            {
                icon.spriteName = sprite;
                icon.gameObject.SetActive(true);
            }
            else
            {
                Debug.Log("StoreItem: no sprite for " + sprite);
                icon.gameObject.SetActive(false);
            }

			isCharacter = false;
			
			// Selection indices are shared between characters and power-ups, so the same stored
			// index highlights slot `i` in either list.
			if (GUIManager.instance.storeItemIndex == index)
			{
				background.color = Store.me.itemHighlightColour;
			}
			else
			{
				background.color = Store.me.itemDefaultColour;
			}

			button.hover = background.color;
			button.defaultColor = background.color;
        }

		public void OnClick()
		{
			AudioManager.instance.PlaySoundEffect(SoundEffects.GUITapSoundEffect);
			// `isCharacter` is false until `ShowCharacter` runs, so a slot never filled routes to
			// `SelectPowerup`.
			if (isCharacter) 
			{
				Store.SelectCharacter(index);
			}
			else
			{
				Store.SelectPowerup(index);
			}
		}
		
	}
}
