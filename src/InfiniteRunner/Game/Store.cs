/*
 * Runs the character and power-up store screen. The one scene instance registers itself in the
 * static `me` field on `Awake`, and the static methods then fill its pre-placed `StoreItem` slots
 * from `StaticData`. They show power-ups or characters depending on
 * `GUIManager.storeSelectingPowerUp`. Clicking a slot calls back into `SelectCharacter` or
 * `SelectPowerup`, which record the chosen index in `GUIManager` and redraw. While the store is
 * active, a one-finger drag spins the preview model.
 */
using UnityEngine;
using System.Collections.Generic;

namespace InfiniteRunner.Game
{
	public class Store : MonoBehaviour
	{
		public Color itemHighlightColour;
		public Color itemDefaultColour;
		float h = 0;
		float v = 0;
		private Vector3 lastPos = Vector2.zero;
		private float horizontalSpeed = 1f;
		private float verticalSpeed = 1f;
	    public UILabel storeBuyButtonLabel, storeBuyPriceLabel;
	    public GameObject storeReset;

        /// <summary>
        /// Set only in `Awake`, so every static method here fails on null if called before this
        /// component has woken.
        /// </summary>
        public static Store me;

		/// <summary>
		/// Slot `i` shows data entry `i`, so the list must hold at least as many slots as
		/// `powerUpDescription.Length` or `characterCount`.
		/// </summary>
		public List<StoreItem> items = new List<StoreItem>();

		public void Awake()
		{
            me = this;			
		}

	    public void Start()
	    {
            lastPos = Vector2.zero;
	        // The reset control exists only in debug builds; release builds hide it.
	        storeReset.SetActive(Debug.isDebugBuild);
	    } 

	    public void Update()
		{
			if (Input.touchCount == 1) {
				Touch touch = Input.GetTouch (0);
				
				if (touch.phase == TouchPhase.Moved) {
					// The rotation in degrees equals the finger's horizontal pixel movement times
					// the speed, e.g. a 12 px drag right with speed 1 turns the model -12 degrees
					// around world Y.
					h = horizontalSpeed * touch.deltaPosition.x;
					GUIManager.instance.storeItemPreview.transform.Rotate (0, -h, 0, Space.World);
				}
			}
		}
		
		public static void RefreshItems(bool isPets)
		{
			// All slots are hidden first; each slot filled below re-activates itself, so any spare
			// slots stay hidden.
			ClearItems();
			if (GUIManager.instance.storeSelectingPowerUp)
			{
				for (int i=0; i < StaticData.instance.powerUpDescription.Length; i++)
				{
	                string prefabName = StaticData.instance.powerUpPrefab[i].name;
	                me.items[i].ShowPowerUp(i, StaticData.instance.powerUpTitle[i], StaticData.instance.powerUpDescription[i],
	                    StaticData.instance.powerUpCost[i], StaticData.instance.totalPowerUpLevels, prefabName);
				}
			}
			else
			{
				for (int i=0; i < StaticData.instance.characterCount; i++)
				{
	                // The trimmed prefab name is what `StoreItem` looks up as the icon sprite
	                // name.
	                string prefabName = StaticData.instance.characterPrefab[i].name.Replace("_AllAnimations", string.Empty); 
	                me.items[i].ShowCharacter(i, StaticData.instance.characterTitle[i], StaticData.instance.characterDescription[i], 
	                    StaticData.instance.characterCost[i], prefabName);
				}
			}
		}	
		
		public static void ClearItems()
		{
			foreach(StoreItem item in me.items)
			{
				item.gameObject.SetActive(false);
			}
		}

		public static void SelectCharacter(int index)
		{
			GUIManager.instance.storeItemIndex = index;

			// Unlike `SelectPowerup`, choosing a character also updates `GameManager` before the
			// GUI is refreshed.
			GameManager.instance.SelectCharacter(index);

			GUIManager.instance.RefreshStoreGUI ();
            GUIManager.instance.RefreshStoreItem();
		}

		public static void SelectPowerup(int index)
		{
			GUIManager.instance.storeItemIndex = index;

			GUIManager.instance.RefreshStoreGUI ();
            GUIManager.instance.RefreshStoreItem();
		}
		
	}
}
