/*
 * IIAPService backed by Unity Purchasing. Init registers each id with its product type and starts
 * initialization. The store then calls either OnInitialized, which keeps the controller and
 * extensions and raises OnIAPInitialized, or OnInitializeFailed, which leaves them null.
 * ProcessPurchase checks the receipt locally and reports success with price and currency, or
 * failure. OnPurchaseFailed reports store-side failures. Until initialization succeeds, purchases
 * fail at once, prices are empty and restore does nothing.
 */
using JetBrains.Annotations;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
using PrineRex.Utils.Extensions;

namespace PrineRex.IAP
{
	[UsedImplicitly]
	public class UnityIAPService : IStoreListener, IIAPService
	{
		private IStoreController controller;
		private IExtensionProvider extensions;

		public UnityAction OnIAPInitialized { get; set; }
		public UnityAction<PurchaseResultData> OnPurchase { get; set; }

		public void Init(IEnumerable<string> consumables, IEnumerable<string> nonConsumables)
		{
			var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
			
			foreach (var id in consumables)
			{
				builder.AddProduct(id, ProductType.Consumable);
			}

			foreach (var id in nonConsumables)
			{
				builder.AddProduct(id, ProductType.NonConsumable);
			}

			UnityPurchasing.Initialize(this, builder);
		}

		public void PurchaseProduct(string productID)
		{
			// Before the store has initialized, or after it failed to, the purchase fails at once.
			if (controller == null)
			{
				OnPurchase.Dispatch(new PurchaseResultData(productID, PurchaseStatus.Failure));
				return;
			}
			controller.InitiatePurchase(productID);
		}

		public void RestorePurchases()
		{
			if (extensions != null)
			{
				// Restore goes through the Apple extension, and its result is only logged.
				// Restored products arrive through ProcessPurchase.
				extensions.GetExtension<IAppleExtensions>()
					.RestoreTransactions(result => { Debug.LogFormat("[IAP] Restore purchases result: {0}.", result); });
			}
		}

		public string GetPriceString(string productID)
		{
			if (controller == null)
			{
				return string.Empty;
			}

			if (string.IsNullOrEmpty(productID))
			{
				return string.Empty;
			}

			var product = controller.products.WithID(productID);
			if (product == null)
			{
				Debug.LogWarningFormat("[IAP] Product with id: {0} not found.", productID);
				return string.Empty;
			}

			return product.metadata.localizedPriceString;
		}

		public void OnInitializeFailed(InitializationFailureReason error)
		{
			// PurchasingUnavailable is not logged. In every failure case the controller stays
			// null.
			if (error != InitializationFailureReason.PurchasingUnavailable)
			{
				Debug.LogWarningFormat("[IAP] Initialize failed. Error: {0}.", error.ToString());
			}
		}

		public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
		{
			var receiptValidationSuccess = true;

			// The receipt is checked with the Google Play and Apple tangle data and the app
			// identifier. Validate throws on an invalid receipt.
			var validator = new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(),
				Application.identifier);
			try
			{
				validator.Validate(e.purchasedProduct.receipt);
			}
			catch (Exception)
			{
				Debug.LogWarning("[IAP] Receipt validation failed.");
				receiptValidationSuccess = false;
			}

			if (receiptValidationSuccess)
			{
				OnPurchase.Dispatch(new PurchaseResultData(e.purchasedProduct.definition.id, PurchaseStatus.Success,
					e.purchasedProduct.metadata.localizedPrice, e.purchasedProduct.metadata.isoCurrencyCode));
			}
			else
			{
				OnPurchase.Dispatch(new PurchaseResultData(e.purchasedProduct.definition.id, PurchaseStatus.Failure));
			}

			// Complete is returned in both branches, so the store finishes the transaction even
			// when validation failed and does not deliver it again.
			return PurchaseProcessingResult.Complete;
		}

		public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
		{
			// User cancellations are not logged but are still dispatched as failures.
			if (p != PurchaseFailureReason.UserCancelled)
			{
				Debug.LogWarningFormat("[IAP] Purchase failed for: {0}. Error: {1}.", i.definition.id, p.ToString());
			}

			OnPurchase.Dispatch(new PurchaseResultData(i.definition.id, PurchaseStatus.Failure));
		}

		public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
		{
			this.controller = controller;
			this.extensions = extensions;
			OnIAPInitialized.Dispatch();
		}
	}
}
