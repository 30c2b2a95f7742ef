using UnityEngine;

namespace InfiniteRunner.Game
{
	/// <summary>
	/// Keeps which store list is showing and which of its items is selected.
	/// </summary>
	public class GUIManager : MonoBehaviour
	{
		public static GUIManager instance;
		public GameObject storeItemPreview;
		public bool storeSelectingPowerUp;
		public int storeItemIndex;

		void Awake()
		{
			instance = this;
		}

		public void RefreshStoreGUI()
		{
			Store.RefreshItems(storeSelectingPowerUp);
		}

		/// <summary>
		/// The preview takes the mesh of the selected character or power-up.
		/// </summary>
		public void RefreshStoreItem()
		{
			GameObject[] prefabs = storeSelectingPowerUp ? StaticData.instance.powerUpPrefab : StaticData.instance.characterPrefab;
			storeItemPreview.GetComponent<MeshFilter>().mesh = prefabs[storeItemIndex].GetComponent<MeshFilter>().mesh;
		}
	}
}
