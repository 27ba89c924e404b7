/*
 * Serializable list of owned non-consumable ids. SetPurchased adds an id only once and returns
 * false when the id was already present.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PrineRex.IAP
{
	[Serializable]
	public class IAPSave
	{
		[SerializeField] private List<string> purchased = new List<string>();

		public bool IsPurchased(string nonConsumableID)
		{
			return purchased.Contains(nonConsumableID);
		}

		public bool SetPurchased(string nonConsumableID)
		{
			if (IsPurchased(nonConsumableID))
			{
				return false;
			}

			purchased.Add(nonConsumableID);
			return true;
		}
	}
}
