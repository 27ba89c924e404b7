/*
 * IIAPService that needs no store. Init reports initialization at once, and every purchase
 * succeeds immediately with price 0 and an empty currency. Restore does nothing and prices are
 * empty, so callers fall back to config defaults.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine.Events;
using UnityEngine;
using PrineRex.Utils.Extensions;

namespace PrineRex.IAP
{
	[UsedImplicitly]
	public class NullIAPService : IIAPService
	{
		public UnityAction OnIAPInitialized { get; set; }
		public UnityAction<PurchaseResultData> OnPurchase { get; set; }

		public void Init(IEnumerable<string> consumables, IEnumerable<string> nonConsumables)
		{
			OnIAPInitialized.Dispatch();
		}

		public void PurchaseProduct(string productID)
		{
			OnPurchase.Dispatch(new PurchaseResultData(productID, PurchaseStatus.Success, 0, string.Empty));
		}

		public void RestorePurchases()
		{

		}

		public string GetPriceString(string productID)
		{
			return string.Empty;
		}
	}
}
