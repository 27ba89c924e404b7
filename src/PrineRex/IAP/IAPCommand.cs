/*
 * Two commands that run when a purchase completes and act only on successful results. One credits
 * the currency shop item for the product and plays the purchase sound; the other turns off ads for
 * the remove-ads products.
 */
using PrineRex.Audio;
using PrineRex.Economy;
using PrineRex.NoAds;
using PrineRex.Strange;
using UnityEngine;

namespace PrineRex.IAP
{
	public class TryConsumeMarketProductCommand : TapCommand
	{
		[Inject]
		private PurchaseResultData purchaseResult;

		[Inject]
		private EconomyModel economyModel;

		[Inject]
		private AudioPlayerModel audioPlayerModel;

		[Inject]
		private AudioClipsConfig audioClipsConfig;
		
		public override void Execute()
		{
			if(purchaseResult.status != PurchaseStatus.Success)
			{
				return;
			}

			economyModel.TryConsumeCurrencyShopItem(purchaseResult.productID);
			audioPlayerModel.PlaySfx(audioClipsConfig.inAppPurchase);
		}
	}

	public class TryConsumeNoAdsCommand : TapCommand
	{
		[Inject]
		private PurchaseResultData result;

		[Inject]
		private NoAdsModel noAdsModel;

		[Inject]
		private NoAdsConfig noAdsConfig;

		[Inject]
		private EconomyModel economyModel;
		
		public override void Execute()
		{
			if(result.status != PurchaseStatus.Success)
			{
				return;
			}
			
			if(result.productID == noAdsConfig.removeAdsID)
			{
				noAdsModel.SetNoAds();
			}

			// This check does not depend on the first ID, so the currency bundle grants its
			// currency count on top of removing ads.
			if(result.productID == noAdsConfig.removeAdsWithCurrency.id)
			{
				noAdsModel.SetNoAds();
				economyModel.AddCurrency(noAdsConfig.removeAdsWithCurrency.count);
			}
		}
	}
}
