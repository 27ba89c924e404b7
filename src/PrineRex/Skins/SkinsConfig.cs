/*
 * Config asset listing skin shop categories, each holding items with an ID, sprite and price. The
 * two lookups log an error and return null when nothing matches. One searches a single category
 * chosen by index. The other scans every category in order and returns the first item with a
 * matching ID.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using PrineRex.Config;
using UnityEngine;

namespace PrineRex.Skins
{
	[CreateAssetMenu(fileName = "SkinsConfig", menuName = "PrineRex/SkinsConfig")]
	public class SkinsConfig : AbstractConfig
	{
		[SerializeField]
		private List<SkinShopCategory> skinItems;

		public List<SkinShopCategory> SkinCategories
		{
			get { return skinItems; }
		}

		public SkinShopItem GetSkinItem(int categoryIndex, string skinID)
		{
			// An index outside 0 to Count-1 logs an error and returns null instead of throwing.
			if (categoryIndex >= 0 && categoryIndex < skinItems.Count)
				return skinItems[categoryIndex].GetSkinItem(skinID);

			Debug.LogErrorFormat("[Economy] Skin category number: '{0}' not found in EconomyConfig.", categoryIndex);
			return null;
		}

		public SkinShopItem GetSkinItem(string skinID)
		{
			foreach (var skinCategory in skinItems)
			foreach (var skinItem in skinCategory.SkinItems)
				if (skinItem.id == skinID)
					return skinItem;

			Debug.LogErrorFormat("[Economy] Skin item: '{0}' not found in EconomyConfig.", skinID);
			return null;
		}
	}

	[System.Serializable]
	public class SkinShopCategory
	{
		[UsedImplicitly]
		public string title;

		[SerializeField]
		private List<SkinShopItem> skinItems;

		public List<SkinShopItem> SkinItems
		{
			get { return skinItems; }
		}

		public SkinShopItem GetSkinItem(string itemID)
		{
			// Linear scan: when IDs are duplicated, the earliest matching item is returned.
			foreach (var item in skinItems)
				if (item.id == itemID)
					return item;

			Debug.LogErrorFormat("[Economy] Skin item: '{0}' not found.", itemID);
			return null;
		}
	}

	[System.Serializable]
	public class SkinShopItem
	{
		[UsedImplicitly]
		public string id;
		[UsedImplicitly]
		public Sprite image;  
		[UsedImplicitly]
		public int price;
	}
}
