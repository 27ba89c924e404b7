/*
 * Persisted purchase state that registers the configured product ids with the injected store
 * service and turns the service's callbacks into signals. Init subscribes to the service's events
 * before calling iapService.Init, because a service such as NullIAPService reports initialization
 * during that call. Owned non-consumables are kept in the inherited save.
 */
using JetBrains.Annotations;
using System.Collections.Generic;
using PrineRex.Config;
using PrineRex.Utils.Structures;

namespace PrineRex.IAP
{
	[UsedImplicitly]
	public class IAPModel : JSONSave<IAPSave>
	{
		[Inject] private IAPConfig config;
		[Inject] private IIAPService iapService;
		
		[Inject] private IAPInitializedSignal iapInitialized;
		[Inject] private PurchaseInitiatedSignal purchaseInitiated;
		[Inject] private PurchaseCompleteSignal purchaseComplete;

		public IAPModel() : base("IAP.Save") { }

		public void Init()
		{
			iapService.OnPurchase += OnPurchase;
			iapService.OnIAPInitialized += OnIAPInitialized;
			
			var consumables = new List<string>();
			var nonConsumables = new List<string>();
			foreach (ProductData consumable in config.consumables)
			{
				consumables.Add(consumable.id);
			}

			foreach (ProductData nonConsumable in config.nonConsumables)
			{
				nonConsumables.Add(nonConsumable.id);
			}
			iapService.Init(consumables, nonConsumables);
		}
		
		public void PurchaseProduct(string productID)
		{
			purchaseInitiated.Dispatch(productID);
			iapService.PurchaseProduct(productID);
		}

		public void RestorePurchases()
		{
			iapService.RestorePurchases();
		}

		public string GetPriceString(string productID)
		{
			var priceString = iapService.GetPriceString(productID);
			// An empty store price falls back to the config's default string.
			if (string.IsNullOrEmpty(priceString))
			{
				var productData = config.GetProduct(productID);
				if (productData != null)
				{
					return productData.defaultPriceString;
				}
			}
			return priceString;
		}
		
		private void OnPurchase(PurchaseResultData data)
		{
			// Only successful non-consumables touch the save. A first success is stored and saved,
			// and a repeat for an id already stored is flagged as a restore. Everything else,
			// including failures, just passes through to the completion signal.
			if (data.status == PurchaseStatus.Success && (!config.IsConsumable(data.productID)))
			{

				if (save.IsPurchased(data.productID))
				{
					data.isRestore = true;
				}
				else
				{
					save.SetPurchased(data.productID);
					Save();
				}
			}
			purchaseComplete.Dispatch(data);
		}

		private void OnIAPInitialized()
		{
			iapInitialized.Dispatch();
		}
	}
}
