/*
 * Shows the detail panel for one in-app purchase SKU, swapped with the `StoreIAP` list. `ShowSKU`
 * fills in the text, icon and SKU, then shows this panel and hides the list. Back, Buy and both
 * purchase callbacks do the reverse. Buy starts `CustomManager.Purchase` only when billing is
 * ready; otherwise it shows a `UserMsg`.
 */
using ZenneLin.UnitySwissArmy;
using UnityEngine;

namespace InfiniteRunner.Game
{
    public class StoreIAPDescription : MonoBehaviour
    {
		public UILabel description, title;
        public UISprite icon;
        /// <summary>
        /// Holds the SKU last set by `ShowSKU`; `OnBuyClick` passes it to `Purchase`.
        /// </summary>
        public string sku;
        public static StoreIAPDescription me;
        
        public void Awake()
        {
            me = this;
        }

        public void OnBackClick()
        {
            AudioManager.instance.PlaySoundEffect(SoundEffects.GUITapSoundEffect);
            me.gameObject.SetActive(false);
            StoreIAP.me.gameObject.SetActive(true);
        }

        public void OnBuyClick()
        {
            AudioManager.instance.PlaySoundEffect(SoundEffects.GUITapSoundEffect);
            if (CustomManager.me.isBillingReady)
            {
                me.gameObject.SetActive(false);
                StoreIAP.me.gameObject.SetActive(true);
                // The panel is already swapped back before the purchase starts, so the success and
                // failure callbacks only repeat the same swap.
                CustomManager.Purchase(sku, OnPurchaseSuccess, OnPurchaseFailed);
            }
            else
            {
                UserMsg.ShowMsg("Billing is not active");
            }
        }

        public void OnPurchaseSuccess()
        {
            me.gameObject.SetActive(false);
            StoreIAP.me.gameObject.SetActive(true);
        }

        /// <summary>
        /// The failure message is not shown to the player; only the panels change.
        /// </summary>
        public void OnPurchaseFailed(string msg)
        {
            me.gameObject.SetActive(false);
            StoreIAP.me.gameObject.SetActive(true);
        }

        public static void ShowSKU(string sku, string title, string description, string icon)
        {
            me.sku = sku;
            me.description.text = description;
            me.title.text = title;
            me.icon.spriteName = icon;
            me.gameObject.SetActive(true);
            StoreIAP.me.gameObject.SetActive(false);
        }
    }
}
