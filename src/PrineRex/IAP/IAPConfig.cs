/*
 * ScriptableObject asset that lists the store products in two groups, consumables and
 * non-consumables, each with an id and a fallback price string. Lookups search the consumables
 * first, so an id listed in both groups resolves to its consumable entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Serialization;

namespace PrineRex.IAP
{
	[CreateAssetMenu(fileName = "IAPConfig", menuName = "PrineRex/IAPConfig")]
	public class IAPConfig : PrineRex.Config.AbstractConfig
	{
		[FormerlySerializedAs("currency")] [SerializeField] public List<ProductData> consumables;

		[FormerlySerializedAs("noAds")] [SerializeField] public List<ProductData> nonConsumables;

		public ProductData GetProduct(string productID)
		{
			var product = consumables.FirstOrDefault(data => data.id == productID);
			if (product == null)
			{
				// Returns null when the id is in neither list.
				product = nonConsumables.FirstOrDefault(data => data.id ==productID);
			}
			return product;
		}

		public bool IsConsumable(string productID)
		{
			return consumables.FirstOrDefault(data => data.id == productID) !=null;
		}
	}

	[Serializable]
	public class ProductData
	{
		public string id;
		public string defaultPriceString;
	}
}
