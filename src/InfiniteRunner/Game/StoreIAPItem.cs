/*
 * Shows one in-app purchase tile. On `Awake` it looks up the price for its SKU, writes it into the
 * coins label and substitutes it for `{0}` in the description, e.g. `"Get {0} coins"` with price
 * 500 becomes `"Get 500 coins"`. A click opens the detail panel with these values.
 */
using ZenneLin.Unity;
using ZenneLin.UnitySwissArmy;
using UnityEngine;

namespace InfiniteRunner.Game
{
    public class StoreIAPItem : MonoBehaviour
    {
        public string sku;
        public UILabel title;
        public string description;
        public UISprite icon;
        public UILabel coins;
        
        public void Awake()
        {
            int price = CustomManager.GetSKUPrice(sku);
            description = string.Format(description, price);
            coins.text = price.ToString();
        }

        public void OnClick()
        {
            AudioManager.instance.PlaySoundEffect(SoundEffects.GUITapSoundEffect);
            StoreIAPDescription.ShowSKU(sku, title.text, description, icon.spriteName);
        }
    }
}
